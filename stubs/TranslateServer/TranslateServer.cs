// Stand-in translation server: it is none of the four services (Google, Bing dictionary, Youdao,
// Baidu), only answers on their paths in the form that each library parses, so that the libraries
// can run here. It translates word by word with the small table below, in both directions.
// Start: TranslateServer.exe PORT (listens on http://127.0.0.1:PORT/).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;
using System.Xml.Linq;
using Newtonsoft.Json;

namespace TranslateServer
{
    class Word
    {
        public string En, Zh, Phonetic, Pos;

        public Word(string en, string zh, string phonetic, string pos)
        {
            En = en; Zh = zh; Phonetic = phonetic; Pos = pos;
        }
    }

    static class Program
    {
        static readonly Word[] Words =
        {
            new Word("hello", "你好", "həˈloʊ", "int."),
            new Word("good", "好", "ɡʊd", "adj."),
            new Word("morning", "早上", "ˈmɔːrnɪŋ", "n."),
            new Word("day", "天", "deɪ", "n."),
            new Word("world", "世界", "wɜːrld", "n."),
            new Word("friend", "朋友", "frend", "n."),
            new Word("book", "书", "bʊk", "n."),
            new Word("read", "读", "riːd", "v."),
            new Word("water", "水", "ˈwɔːtər", "n."),
            new Word("love", "爱", "lʌv", "v."),
            new Word("happy", "快乐", "ˈhæpi", "adj."),
            new Word("school", "学校", "skuːl", "n."),
            new Word("I", "我", "aɪ", "pron."),
        };

        static void Main(string[] args)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + args[0] + "/");
            listener.Start();
            Console.WriteLine("Listening on http://127.0.0.1:" + args[0] + "/");
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                string[] pathAndQuery = context.Request.RawUrl.Split(new[] { '?' }, 2);
                NameValueCollection query = HttpUtility.ParseQueryString(pathAndQuery.Length > 1 ? pathAndQuery[1] : "", Encoding.UTF8);
                string reply = Answer(pathAndQuery[0], query);
                byte[] body = Encoding.UTF8.GetBytes(reply ?? "");
                if (reply == null)
                {
                    context.Response.StatusCode = 404;
                }
                context.Response.ContentType = "text/plain; charset=utf-8";
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        /// <summary>
        /// The reply for a path in the form of the service that owns it; null for an unknown path.
        /// </summary>
        static string Answer(string path, NameValueCollection query)
        {
            switch (path)
            {
                case "/translate_a/single":
                    string text = query["q"] ?? "";
                    return JsonConvert.SerializeObject(new object[]
                    {
                        new object[] { new object[] { Translate(text, query["tl"] != "en"), text, null, null, 1 } }, null, query["sl"]
                    });
                case "/BingDictService.aspx":
                    return BingDict(query["Word"] ?? "");
                case "/openapi.do":
                    return Youdao(query["q"] ?? "");
                case "/public/2.0/bmt/translate":
                    return Baidu(query["q"] ?? "");
            }
            return null;
        }

        static bool IsChinese(string text)
        {
            return text.Any(c => c >= 0x4E00 && c <= 0x9FFF);
        }

        /// <summary>
        /// English to Chinese by whitespace-separated words; Chinese to English by the longest table
        /// word at each place. What the table lacks is kept as it is.
        /// </summary>
        static string Translate(string text, bool toChinese)
        {
            if (toChinese)
            {
                return string.Concat(text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries)
                    .Select(w => Find(w)?.Zh ?? w));
            }
            var english = new List<string>();
            for (int i = 0; i < text.Length;)
            {
                Word word = Words.Where(w => string.CompareOrdinal(text, i, w.Zh, 0, w.Zh.Length) == 0)
                    .OrderByDescending(w => w.Zh.Length).FirstOrDefault();
                string piece = word != null ? word.En : text.Substring(i, 1);
                if (piece.Trim().Length > 0)
                {
                    english.Add(piece);
                }
                i += word != null ? word.Zh.Length : 1;
            }
            return string.Join(" ", english);
        }

        /// <summary>
        /// The table word that is the English (any case) or Chinese word given, or null.
        /// </summary>
        static Word Find(string word)
        {
            return Words.FirstOrDefault(w => string.Equals(w.En, word, StringComparison.OrdinalIgnoreCase) || w.Zh == word);
        }

        static string BingDict(string query)
        {
            Word word = Find(query.Trim());
            if (word == null)
            {
                return "An error occurs.";
            }
            string meaning = IsChinese(query) ? word.En : word.Zh;
            return JsonConvert.SerializeObject(new
            {
                word = query.Trim(),
                pronunciation = new { AmE = word.Phonetic, AmEmp3 = (string)null, BrE = word.Phonetic, BrEmp3 = (string)null },
                defs = new[] { new { pos = word.Pos, def = meaning } },
                sams = new[] { new { eng = word.En + "!", chn = word.Zh + "！", mp3Url = (string)null, mp4Url = (string)null } }
            });
        }

        static string Youdao(string query)
        {
            string translation = Translate(query, !IsChinese(query));
            var reply = new XElement("youdao-fanyi",
                new XElement("errorCode", 0),
                new XElement("query", query),
                new XElement("translation", new XElement("paragraph", translation)));
            Word word = Find(query.Trim());
            if (word != null)
            {
                reply.Add(new XElement("basic",
                        new XElement("phonetic", word.Phonetic),
                        new XElement("explains", new XElement("ex", word.Pos + " " + translation))),
                    new XElement("web", new XElement("explain",
                        new XElement("key", query.Trim()),
                        new XElement("value", new XElement("ex", translation)))));
            }
            return reply.ToString();
        }

        static string Baidu(string query)
        {
            if (query.Length == 0)
            {
                return JsonConvert.SerializeObject(new { error_code = "54000", error_msg = "q is empty" });
            }
            bool toChinese = !IsChinese(query);
            return JsonConvert.SerializeObject(new
            {
                from = toChinese ? "en" : "zh",
                to = toChinese ? "zh" : "en",
                trans_result = query.Split('\n').Select(line => new { src = line, dst = Translate(line, toChinese) })
            });
        }
    }
}
