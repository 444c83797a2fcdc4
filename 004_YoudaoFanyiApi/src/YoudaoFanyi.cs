/*
 * Looks up a word through an HTTP query, parses the XML reply and returns its sections as four
 * strings. Fanyi appends the escaped word to ApiUrl, fetches the body with GetSource, then gathers
 * text from the paragraph, phonetic, explains/ex and explain elements, one line per match. Each
 * section is stored both in a new dictionary and in the four string properties, which each call
 * overwrites.
 */
using System;
using System.Net;
using System.IO;
using System.Text;
using System.Xml;
using System.Collections.Generic;


namespace YoudaoFanyiApi
{
    public class YoudaoFanyi
    {
        /// <summary>
        /// The escaped word is appended directly after this string, so it must end with the query
        /// parameter name.
        /// </summary>
        public string ApiUrl = "http://fanyi.youdao.com/openapi.do?keyfrom=YOUR_KEYFROM&key=YOUR_API_KEY&type=data&doctype=xml&version=1.1&q=";

        public Dictionary<string, string> Fanyi(string word)
        {
            // A null word is sent as an empty query, and EscapeDataString percent-escapes spaces
            // and non-ASCII text.
            string url = String.Format("{0}{1}", ApiUrl, Uri.EscapeDataString(word ?? ""));
            XmlDocument doc = new XmlDocument();
            // A null resolver keeps the parser from fetching external DTDs or entities named in
            // the reply.
            doc.XmlResolver = null;
            doc.LoadXml(GetSource(url));

            XmlNodeList nodes_Translation = doc.SelectNodes("//paragraph");
            XmlNodeList nodes_phonetic = doc.SelectNodes("//phonetic");
            XmlNodeList nodes_explain = doc.SelectNodes("//explains//ex");
            XmlNodeList nodes_web = doc.SelectNodes("//explain");

            Dictionary<string, string> result = new Dictionary<string, string>();

            string translation = "";
            string phonetic = "";
            string explain = "";
            string web = "";

            foreach (XmlNode node in nodes_Translation)
            {
                translation = translation + node.InnerText + Environment.NewLine;
            }

            foreach (XmlNode node in nodes_phonetic)
            {
                phonetic = phonetic + node.InnerText + Environment.NewLine;
            }

            foreach (XmlNode node in nodes_explain)
            {
                explain = explain + node.InnerText + Environment.NewLine;
            }

            // Each explain element becomes one "key:values" line, with its value children joined
            // by spaces. For example, key "apple" with values "a" and "b" gives "apple:a b". With
            // no key child, key stays null and the line starts with ":".
            foreach (XmlNode node in nodes_web)
            {
                XmlNodeList nodes = node.ChildNodes;
                string key = null;
                string value = null;
                foreach (XmlNode child in nodes)
                {
                    if (child.Name == "key")
                    {
                        key = child.InnerText;
                    }
                    if (child.Name == "value")
                    {
                        foreach (XmlNode valueNode in child.ChildNodes)
                        {
                            value = value + valueNode.InnerText + " ";
                        }
                    }
                }
                web = web + String.Format("{0}:{1}", key, value).TrimEnd() + Environment.NewLine;
            }
            // TrimEnd removes the last newline, and a section with no matching nodes yields an
            // empty string, not null.
            result["翻译"] = translation.TrimEnd();
            result["音标"] = phonetic.TrimEnd();
            result["基本释义"] = explain.TrimEnd();
            result["网络释义"] = web.TrimEnd();

            翻译 = translation.TrimEnd();
            音标 = phonetic.TrimEnd();
            基本释义 = explain.TrimEnd();
            网络释义 = web.TrimEnd();
            return result;
        }

        public string 翻译 { get; set; }
        public string 音标 { get; set; }
        public string 基本释义 { get; set; }
        public string 网络释义 { get; set; }

        private static string GetSource(String PageUrl)
        {
            try
            {
                WebRequest webReq = WebRequest.Create(PageUrl);
                // The request waits 10000 milliseconds, which is 10 seconds.
                webReq.Timeout = 10000;
                using (WebResponse webRes = webReq.GetResponse())
                {
                    Stream stream = webRes.GetResponseStream();
                    // The body is decoded as UTF-8 whatever charset the response declares.
                    Encoding encoding = Encoding.GetEncoding("utf-8");
                    StreamReader reader = new StreamReader(stream, encoding);
                    string all_html = reader.ReadToEnd();
                    stream.Close();
                    reader.Close();
                    return all_html ;
                }
       
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                // Rethrown, so a network failure reaches the caller as itself and not as an XML
                // parse error of an empty reply.
                throw;
            }
        }
       
    }
}
