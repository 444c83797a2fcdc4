using GoogleTranslator;
using Xunit;

namespace Tests
{
    public class GoogleTranslatorTests
    {
        static GoogleTranslatorLib At(TestServer server) =>
            new GoogleTranslatorLib { transBaseUrl = server.Url + "translate_a/single?client=gtx" };

        [Fact]
        public void TransAutoPicksTheDirectionFromTheText()
        {
            using (var server = new TestServer("[[[\"你好 世界\",\"hello world\",null,null,1]],null,\"en\"]"))
            {
                var google = At(server);

                Assert.Equal("你好 世界", google.TransAuto("hello world"));
                Assert.Contains("&sl=en&tl=zh-CN&dt=t&q=hello+world", server.LastRequest.Query);

                google.TransAuto("你好");
                Assert.Contains("&sl=zh-CN&tl=en&", server.LastRequest.Query);
            }
        }

        [Fact]
        public void AReplyThatDoesNotMatchGivesEmpty()
        {
            using (var server = new TestServer("{\"error\":\"bad request\"}"))
            {
                Assert.Equal("", At(server).TransAuto("hello"));
            }
        }
    }
}
