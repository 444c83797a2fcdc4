/*
 * Translates text between Simplified Chinese and English by building a translate_a/single query
 * URL, fetching it through fenlelia and pulling the translation out with a regex. TransAuto
 * chooses the direction: any character that encodes to two bytes in gb2312 sends the text
 * Chinese-to-English, otherwise English-to-Chinese.
 */
using System.Text;
using System.Web;

namespace GoogleTranslator
{
    public class GoogleTranslatorLib
    {
        fenleliaLib fenlelia = new fenleliaLib();

        public string transBaseUrl = "https://translate.googleapis.com/translate_a/single?client=gtx";

        public string translateString(string strToTranslate, string fromLanguage, string toLanguage)
        {
            string translatedStr = "";
            string respHtml = "";

            // Encoded before concatenation so spaces, ampersands and non-ASCII characters don't
            // break the query string.
            strToTranslate = HttpUtility.UrlEncode(strToTranslate);

            string transFullUrl = transBaseUrl;
            transFullUrl += ("&sl=" + fromLanguage);
            transFullUrl += ("&tl=" + toLanguage);
            transFullUrl += "&dt=t";
            transFullUrl += ("&q=" + strToTranslate);

            try
            {
                respHtml = fenlelia.getUrlRespHtml(transFullUrl);

                // Captures only the first quoted string after the response's opening triple
                // brackets; any exception here is swallowed, so a failure returns an empty string.
                fenlelia.extractSingleStr("\\[\\[\\[\"(.+?)\",\".+?\",", respHtml, out translatedStr);
            }
            catch
            {

            }

            return translatedStr;
        }

        public bool WordsIScn(string words)
        {
            for (int i = 0; i < words.Length; i++)
            {
                byte[] bytes = Encoding.GetEncoding("gb2312").GetBytes(words.Substring(i, 1));
                // ASCII characters encode to one byte, so "ab中" returns true only on reaching 中.
                if (bytes.Length == 2)
                {
                    return true;
                }
            }
            return false;
        }
        public string TransAuto(string strToTranslate)
        {
            if(WordsIScn(strToTranslate))
            {
                return (TransZhcnToEn(strToTranslate));
            }
            return (TransEnToZhcn(strToTranslate));
        }
        public string TransZhcnToEn(string strToTranslate)
        {
            return translateString(strToTranslate, "zh-CN", "en");
        }

        public string TransEnToZhcn(string strToTranslate)
        {
            return translateString(strToTranslate, "en", "zh-CN");
        }
    }
}
