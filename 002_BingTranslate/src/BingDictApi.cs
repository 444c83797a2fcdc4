/*
 * Looks up a word in an online dictionary service and maps its JSON reply onto plain result
 * objects. Translate URL-encodes the word into ApiUrl, fetches the reply through GetSource, and
 * parses it dynamically, copying the word, pronunciation, definitions and sample sentences.
 * Sections missing from the reply leave their properties null. A failed fetch or an error reply
 * makes Translate return null instead of an object.
 */
using System;
using System.Linq;
using System.Text;
using System.Net;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Web;

namespace BingTranslate
{
    public class BingDictApi
    {
        /// <summary>
        /// The dictionary service's address; {0} stands for the URL-encoded word.
        /// </summary>
        public string ApiUrl = "http://dictservice.example/BingDictService.aspx?Word={0}";

        /// <summary>
        /// 从指定网站获取源文件
        /// </summary>
        /// <param name="PageUrl">网页地址</param>
        /// <returns></returns>
        private static string GetSource(string PageUrl)
        {
            // Any failure, including the 5-second timeout, is printed to the console and turned
            // into an empty string, which Translate reads as word not found.
            try
            {
                WebRequest request = WebRequest.Create(PageUrl);
                request.Timeout = 5000; //设置超时
                using (WebResponse response = request.GetResponse())
                {
                    Stream stream = response.GetResponseStream();
                    Encoding encoding = Encoding.GetEncoding("utf-8");

                    StreamReader reader = new StreamReader(stream, encoding);
                    string source = reader.ReadToEnd();
                    stream.Close();
                    reader.Close();
                    return source;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return "";
            }
        }

        public BingDictobject Translate(string word)
        {
            BingDictobject result = new BingDictobject();

            // Encoding stops spaces and symbols from breaking the query; for example "ice cream"
            // becomes "ice+cream" before it replaces {0}.
            string url_word = HttpUtility.UrlEncode(word);
            string url = String.Format(ApiUrl, url_word);//构造网址
            string source = GetSource(url);//获取源文件

            // Both an empty source and a reply carrying the service's error text end the lookup
            // with null.
            if (string.IsNullOrEmpty(source) || source.Contains("An error occurs."))
                return null;//没查到词

            dynamic obj = Codeplex.Data.DynamicJson.Parse(source);

            result.word = obj.word;

            // Calling a key as a method tests whether it is present in the JSON, so absent
            // sections are skipped and their properties stay null.
            if (obj.pronunciation())
            {
                dynamic pron = obj.pronunciation;
                if (pron != null)
                {
                    Pronunciation pronunciation = new Pronunciation();
                    pronunciation.AmE = pron.AmE;
                    pronunciation.AmEmp3 = pron.AmEmp3;
                    pronunciation.BrE = pron.BrE;
                    pronunciation.BrEmp3 = pron.BrEmp3;

                    result.pronunciation = pronunciation;
                }
            }

            if (obj.defs())
            {
                dynamic defs = obj.defs;
                if (defs != null)
                {
                    // The dynamic JSON array is converted to Def[] on assignment; the Sam[]
                    // assignment below works the same way.
                    result.defs = defs;
                }
            }

            if (obj.sams())
            {
                dynamic sams = obj.sams;
                if (sams != null)
                {
                    result.sams = sams;
                }
            }

            return result;
        }

        /// <summary>
        /// Result of one lookup; any member can be null when the reply lacks that section.
        /// </summary>
        public class BingDictobject
        {
            public string word { get; set; }
            public Pronunciation pronunciation { get; set; }
            public Def[] defs { get; set; }
            public Sam[] sams { get; set; }
        }

        public class Pronunciation
        {
            public string AmE { get; set; }
            public string AmEmp3 { get; set; }
            public string BrE { get; set; }
            public string BrEmp3 { get; set; }
        }

        public class Def
        {
            public string pos { get; set; }
            public string def { get; set; }
        }

        public class Sam
        {
            public string eng { get; set; }
            public string chn { get; set; }
            public string mp3Url { get; set; }
            public string mp4Url { get; set; }
        }

    }
}
