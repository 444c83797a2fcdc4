// Example: TranslateExample.exe <server address> <google|bing|youdao|baidu> <text>
// points that library's address at the server, calls it and prints what it returns.
using System;
using BaiduTranslateAPI;
using BingTranslate;
using GoogleTranslator;
using YoudaoFanyiApi;

namespace TranslateExample
{
    static class Program
    {
        /// <summary>
        /// The library's address with its scheme and host replaced by the server's.
        /// </summary>
        static string At(string server, string address)
        {
            return server.TrimEnd('/') + address.Substring(address.IndexOf('/', address.IndexOf("//") + 2));
        }

        static int Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.WriteLine("TranslateExample.exe <server address> <google|bing|youdao|baidu> <text>");
                return 1;
            }
            string server = args[0], text = string.Join(" ", args, 2, args.Length - 2);
            switch (args[1])
            {
                case "google":
                    var google = new GoogleTranslatorLib();
                    google.transBaseUrl = At(server, google.transBaseUrl);
                    Console.WriteLine(google.TransAuto(text));
                    break;
                case "bing":
                    var bing = new BingDictApi();
                    bing.ApiUrl = At(server, bing.ApiUrl);
                    var result = bing.Translate(text);
                    if (result == null)
                    {
                        Console.WriteLine("(no such word)");
                        break;
                    }
                    Console.WriteLine("{0}  AmE [{1}]  BrE [{2}]", result.word, result.pronunciation?.AmE, result.pronunciation?.BrE);
                    foreach (var def in result.defs ?? new BingDictApi.Def[0])
                        Console.WriteLine("{0} {1}", def.pos, def.def);
                    foreach (var sam in result.sams ?? new BingDictApi.Sam[0])
                        Console.WriteLine("{0} / {1}", sam.eng, sam.chn);
                    break;
                case "youdao":
                    var youdao = new YoudaoFanyi();
                    youdao.ApiUrl = At(server, youdao.ApiUrl);
                    foreach (var entry in youdao.Fanyi(text))
                        Console.WriteLine("{0}：{1}", entry.Key, entry.Value);
                    break;
                case "baidu":
                    BaiduTranslator.ApiUrl = At(server, BaiduTranslator.ApiUrl);
                    Console.WriteLine(BaiduTranslator.TranslateAuto(text));
                    break;
                default:
                    Console.WriteLine("unknown service: " + args[1]);
                    return 1;
            }
            return 0;
        }
    }
}
