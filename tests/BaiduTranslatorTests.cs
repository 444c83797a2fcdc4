using BaiduTranslateAPI;
using Xunit;

namespace Tests
{
    public class BaiduTranslatorTests
    {
        static string TranslateAuto(string reply, string text)
        {
            using (var server = new TestServer(reply))
            {
                BaiduTranslator.ApiUrl = server.Url + "public/2.0/bmt/translate?client_id=k&from=auto&to=auto&q=";
                return BaiduTranslator.TranslateAuto(text);
            }
        }

        [Fact]
        public void EveryResultGivesALine()
        {
            string reply = "{\"from\":\"en\",\"to\":\"zh\",\"trans_result\":[{\"src\":\"good\",\"dst\":\"好\"},{\"src\":\"day\",\"dst\":\"天\"}]}";

            Assert.Equal("好" + System.Environment.NewLine + "天", TranslateAuto(reply, "good\nday"));
        }

        [Fact]
        public void AnErrorCodeGivesEmpty()
        {
            Assert.Equal("", TranslateAuto("{\"error_code\":\"52001\",\"error_msg\":\"TIMEOUT\"}", ""));
        }
    }
}
