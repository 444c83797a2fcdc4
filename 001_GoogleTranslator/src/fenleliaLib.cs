using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace GoogleTranslator
{
    public class fenleliaLib
    {
        /// <summary>
        /// GETs the URL and returns the body read as UTF-8; a failed request throws.
        /// </summary>
        public string getUrlRespHtml(string url)
        {
            WebRequest request = WebRequest.Create(url);
            using (WebResponse response = request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// Matches the pattern in the input; on a match gives its first group, else "".
        /// </summary>
        public bool extractSingleStr(string pattern, string input, out string extracted)
        {
            Match match = Regex.Match(input, pattern);
            extracted = match.Success ? match.Groups[1].Value : "";
            return match.Success;
        }
    }
}
