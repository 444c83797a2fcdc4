using BingTranslate;
using Xunit;

namespace Tests
{
    public class BingDictApiTests
    {
        const string Full = "{\"word\":\"hello\",\"pronunciation\":{\"AmE\":\"hə'loʊ\",\"AmEmp3\":\"http://a/1.mp3\",\"BrE\":\"hə'ləʊ\",\"BrEmp3\":null},"
            + "\"defs\":[{\"pos\":\"int.\",\"def\":\"你好\"},{\"pos\":\"n.\",\"def\":\"问候\"}],"
            + "\"sams\":[{\"eng\":\"Hello, Tom.\",\"chn\":\"你好，汤姆。\",\"mp3Url\":\"http://a/2.mp3\",\"mp4Url\":\"http://a/2.mp4\"}]}";

        static BingDictApi.BingDictobject Translate(string reply, string word)
        {
            using (var server = new TestServer(reply))
            {
                var bing = new BingDictApi { ApiUrl = server.Url + "BingDictService.aspx?Word={0}" };
                var result = bing.Translate(word);
                Assert.EndsWith("?Word=" + System.Uri.EscapeDataString(word).Replace("%20", "+"), server.LastRequest.Query);
                return result;
            }
        }

        [Fact]
        public void AFullReplyFillsEveryPart()
        {
            var result = Translate(Full, "hello");

            Assert.Equal("hello", result.word);
            Assert.Equal("hə'loʊ", result.pronunciation.AmE);
            Assert.Equal("http://a/1.mp3", result.pronunciation.AmEmp3);
            Assert.Equal("hə'ləʊ", result.pronunciation.BrE);
            Assert.Null(result.pronunciation.BrEmp3);
            Assert.Equal(2, result.defs.Length);
            Assert.Equal("n.", result.defs[1].pos);
            Assert.Equal("问候", result.defs[1].def);
            Assert.Equal("你好，汤姆。", Assert.Single(result.sams).chn);
            Assert.Equal("http://a/2.mp4", result.sams[0].mp4Url);
        }

        [Fact]
        public void AnUnknownWordGivesNull()
        {
            Assert.Null(Translate("An error occurs.", "qwzx"));
        }

        [Fact]
        public void AReplyWithoutSamsLeavesThemNull()
        {
            var result = Translate(Full.Substring(0, Full.IndexOf(",\"sams\"")) + "}", "good day");

            Assert.Equal("hello", result.word);
            Assert.Equal("你好", result.defs[0].def);
            Assert.Null(result.sams);
        }
    }
}
