using System;
using Xunit;
using YoudaoFanyiApi;

namespace Tests
{
    public class YoudaoFanyiTests
    {
        [Fact]
        public void FanyiReadsTheFourParts()
        {
            const string reply = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><youdao-fanyi>"
                + "<query><![CDATA[good]]></query><translation><paragraph><![CDATA[好]]></paragraph></translation>"
                + "<basic><phonetic><![CDATA[gʊd]]></phonetic><explains><ex><![CDATA[adj. 好的]]></ex><ex><![CDATA[n. 好处]]></ex></explains></basic>"
                + "<web><explain><key><![CDATA[good]]></key><value><ex><![CDATA[好]]></ex><ex><![CDATA[良好]]></ex></value></explain></web>"
                + "</youdao-fanyi>";
            using (var server = new TestServer(reply))
            {
                var youdao = new YoudaoFanyi { ApiUrl = server.Url + "openapi.do?q=" };
                var result = youdao.Fanyi("good");

                Assert.Equal("好", result["翻译"]);
                Assert.Equal("gʊd", result["音标"]);
                Assert.Equal("adj. 好的" + Environment.NewLine + "n. 好处", result["基本释义"]);
                Assert.Equal("good:好 良好", result["网络释义"]);
                Assert.Equal(result["翻译"], youdao.翻译);
                Assert.Equal(result["音标"], youdao.音标);
                Assert.Equal(result["基本释义"], youdao.基本释义);
                Assert.Equal(result["网络释义"], youdao.网络释义);
                Assert.EndsWith("q=good", server.LastRequest.Query);
            }
        }
    }
}
