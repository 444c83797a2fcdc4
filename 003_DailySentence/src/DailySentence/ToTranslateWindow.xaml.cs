/*
 * Lets the user type text and translate it with one of four online services, chosen by four
 * buttons whose state is saved in the DailySentenceCfg section of an INI file through WIniFiles.
 * Translate reads the input box and calls the method for the first checked service, in the order
 * Youdao, Baidu, Bing, Google. Each service method clears the result box, runs the request on a
 * Task and shows a waiting message. A continuation then goes back to the UI thread through the
 * Dispatcher and replaces that message with the result or the exception's message. The window
 * starts topmost and stops being topmost after five seconds.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using BaiduTranslateAPI;
using BingTranslate;
using GoogleTranslator;
using static DailySentence.Share;
using System.Windows.Documents;
using System.Windows.Input;
using YoudaoFanyiApi;

namespace DailySentence
{
    /// <summary>
    /// ToTranslateWindow.xaml 的交互逻辑
    /// </summary>
    public partial class ToTranslateWindow : Window
    {
        /// <summary>
        /// Text to translate; Translate overwrites it from TxtFrom before each request, and the
        /// Bing, Baidu and Google tasks read it when they run on a background thread.
        /// </summary>
        public string TranslateWords { get; set; }

        /// <summary>
        /// Only its ApiUrl is read here: YouDaoT copies that value into a fresh instance for each
        /// call.
        /// </summary>
        YoudaoFanyi youdao = new YoudaoFanyi();
        /// <summary>
        /// One instance is reused for every Google request made from this window.
        /// </summary>
        GoogleTranslatorLib googleTranslatorLib = new GoogleTranslatorLib();
        public ToTranslateWindow()
        {
            InitializeComponent();
            this.Topmost = true;
            Ini();
            // A plain thread sleeps five seconds and then posts back with BeginInvoke, because
            // Topmost can only be set on the thread that owns the window; the window stays in
            // front only at first.
            Thread th = new Thread(() =>
            {
                Thread.Sleep(1000 * 5);
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    this.Topmost = false;
                }));
            });
            th.Start();
        }
        private void Ini()
        {
            // Restores the saved service choice; with no saved values Youdao is checked and the
            // other three are not.
            BtnYdApi.IsChecked = WIniFiles.ReadBool("DailySentenceCfg", "UseYdApi", true);
            BtnBingApi.IsChecked = WIniFiles.ReadBool("DailySentenceCfg", "UseBingApi", false);
            BtnGoogleApi.IsChecked = WIniFiles.ReadBool("DailySentenceCfg", "UseGoogleApi", false);
            BtnBaiduApi.IsChecked = WIniFiles.ReadBool("DailySentenceCfg", "UseBaiduApi", false);
        }

        private void ToTranslateWindow_OnLoaded(object sender, RoutedEventArgs e)
        {
        }

        #region 翻译

        #region 有道API
        private void YouDaoT()
        {
            RichTxtTranslate.Document.Blocks.Clear();
            var toTranslate = TranslateWords;
            // Only the first 200 characters are sent. For example, a 250-character input is cut to
            // characters 0 through 199, and the heading shown later displays that shortened text
            // too.
            if (TranslateWords.Length > 200)
            {
                toTranslate = TranslateWords.Substring(0, 200);
            }
            // Each call has its own YoudaoFanyi, so a second click cannot overwrite the results
            // that this call's continuation reads.
            var youdao = new YoudaoFanyi { ApiUrl = this.youdao.ApiUrl };
            var task = new Task<string>(() =>
            {
                // Fanyi stores its results on this call's youdao object, and the continuation below
                // reads them from there rather than from the task result.
                youdao.Fanyi(toTranslate);
                return
                    string.Format("{0}{1}\r\n{2}\r\n{3}", toTranslate, string.IsNullOrEmpty(youdao.音标) ? "" : string.Format("[{0}]", youdao.音标), youdao.翻译,
                    youdao.基本释义);
            });
            task.Start();
            // ContinueWith uses the default scheduler, so the continuation runs off the UI thread
            // and has to go through Dispatcher.Invoke before it touches RichTxtTranslate.
            task.ContinueWith(t =>
            {
                RichTxtTranslate.Dispatcher.Invoke(new Action(() =>
                {
                    RichTxtTranslate.Document.Blocks.Clear();
                    if (t.IsFaulted)
                    {
                        // A faulted Task wraps the thrown exception in an AggregateException, so
                        // the shown message comes from InnerException.
                        RichTxtTranslate.AppendText("错误：" + t.Exception.InnerException.Message);
                        return;
                    }

                    // The result is built in a new FlowDocument and swapped in whole at the end: a
                    // heading with the text and bracketed phonetic, then a label paragraph
                    // followed by a value paragraph for each of the three result fields.
                    var myFlowDocument = new FlowDocument();
                    myFlowDocument.Blocks.Add(new Paragraph(
                        new Run
                        {
                            Foreground = new SolidColorBrush(Colors.DodgerBlue),
                            Text = string.Format("{0}{1}", toTranslate, string.IsNullOrEmpty(youdao.音标) ? "" : string.Format("[{0}]", youdao.音标)),
                        }));
                    myFlowDocument.Blocks.Add(new Paragraph(
                            new Run
                            {
                                Foreground = new SolidColorBrush(Colors.BlueViolet),
                                Text = "翻译结果："
                            }));
                    myFlowDocument.Blocks.Add(new Paragraph(
                            new Run
                            {
                                Foreground = new SolidColorBrush(Colors.Black),
                                Text = youdao.翻译
                            }));
                    myFlowDocument.Blocks.Add(new Paragraph(
                            new Run
                            {
                                Foreground = new SolidColorBrush(Colors.BlueViolet),
                                Text = "基本释义："
                            }));
                    myFlowDocument.Blocks.Add(new Paragraph(
                            new Run
                            {
                                Foreground = new SolidColorBrush(Colors.Black),
                                Text = youdao.基本释义
                            }));
                    myFlowDocument.Blocks.Add(new Paragraph(
                            new Run
                            {
                                Foreground = new SolidColorBrush(Colors.BlueViolet),
                                Text = "网络释义："
                            }));
                    myFlowDocument.Blocks.Add(new Paragraph(
                            new Run
                            {
                                Foreground = new SolidColorBrush(Colors.Black),
                                Text = youdao.网络释义
                            }));
                    RichTxtTranslate.Document = myFlowDocument;
                }));

            });
            // The continuation's Dispatcher.Invoke cannot run until this method returns on the UI
            // thread, so this waiting text is already in place when the continuation clears the
            // blocks.
            RichTxtTranslate.AppendText("联网翻译中,请稍后...");
        }
        #endregion

        #region 右键菜单->翻译 事件
        private void MenTranslationWord_OnClick(object sender, RoutedEventArgs e)
        {
            // Topmost is cleared before the modal TranslateWindow opens so this window does not
            // stay above it. The dialog receives whatever text is selected in the result box,
            // which may be empty.
            Topmost = false;
            var win = new TranslateWindow();
            win.TranslateWords = RichTxtTranslate.Selection.Text;
            win.ShowDialog();
        }
        #endregion

        #region 翻译-》button点击
        private void BtnTranslate_OnClick(object sender, RoutedEventArgs e)
        {
            Translate();
        }
        #endregion 翻译-》button点击

        private void Translate()
        {
            // The input box is copied into TranslateWords here, so every service method works on
            // the text as it was at the moment of the click.
            TranslateWords = TxtFrom.Text;
            // If several flags are checked, for example from a hand-edited INI file, the first
            // match in this chain wins. With none checked, the final else sends the request to
            // Google.
            if (BtnYdApi.IsChecked == true)
            {
                YouDaoT();
            }
            else if (BtnBaiduApi.IsChecked == true)
            {
                BaiduT();
            }
            else if (BtnBingApi.IsChecked == true)
            {
                BingT();
            }
            else
            {
                GoogleT();
            }
        }

        #region 必应翻译
        private void BingT()
        {
            RichTxtTranslate.Document.Blocks.Clear();
            var task = new Task<BingDictApi.BingDictobject>(() =>
            {
                // A new BingDictApi is created inside the task for every request.
                BingDictApi bingDictApi = new BingDictApi();
                return bingDictApi.Translate(TranslateWords);

            });
            task.Start();
            task.ContinueWith(t =>
            {
                // If the request threw, the error replaces the placeholder below.
                var BdOb = t.IsFaulted ? null : t.Result;

                RichTxtTranslate.Dispatcher.Invoke(new Action(() =>
                {
                    RichTxtTranslate.Document.Blocks.Clear();
                    if (t.IsFaulted)
                    {
                        RichTxtTranslate.AppendText("错误：" + t.Exception.InnerException.Message);
                        return;
                    }
                    // A null result without a fault shows a fixed error message instead of the
                    // formatted entry.
                    if (BdOb == null)
                    {
                        RichTxtTranslate.AppendText("错误：不支持长句翻译");
                        return;
                    }

                    var myFlowDocument = new FlowDocument();
                    // The heading pairs the word with its American pronunciation when the reply
                    // has one; a null pronunciation leaves the text after the two spaces empty.
                    myFlowDocument.Blocks.Add(new Paragraph(
                        new Run
                        {
                            Foreground = new SolidColorBrush(Colors.DodgerBlue),
                            Text = string.Format("{0}  {1}", BdOb.word, BdOb.pronunciation != null ? BdOb.pronunciation.AmE : ""),
                        }));
                    myFlowDocument.Blocks.Add(new Paragraph(
                            new Run
                            {
                                Foreground = new SolidColorBrush(Colors.BlueViolet),
                                Text = "翻译结果："
                            }));

                    // Each definition becomes one paragraph, formatted as "pos:" and "def:" lines.
                    // The same applies to example sentences below, formatted as "eng:" and "chn:".
                    // A section missing from the reply is null and adds no paragraph.
                    for (int i = 0; BdOb.defs != null && i < BdOb.defs.Count(); i++)
                    {
                        string text = string.Format("pos: {0}\r\ndef: {1}", BdOb.defs[i].pos, BdOb.defs[i].def);

                        myFlowDocument.Blocks.Add(new Paragraph(
                          new Run
                          {
                              Foreground = new SolidColorBrush(Colors.Black),
                              Text = text
                          }));

                    }
                    // This label is added even when sams is null, so it can appear with no
                    // sentences under it.
                    myFlowDocument.Blocks.Add(new Paragraph(
                          new Run
                          {
                              Foreground = new SolidColorBrush(Colors.BlueViolet),
                              Text = "例句："
                          }));
                    for (int i = 0; BdOb.sams != null && i < BdOb.sams.Count(); i++)
                    {
                        string text = string.Format("eng: {0}\r\nchn: {1}", BdOb.sams[i].eng, BdOb.sams[i].chn);

                        myFlowDocument.Blocks.Add(new Paragraph(
                         new Run
                         {
                             Foreground = new SolidColorBrush(Colors.Black),
                             Text = text
                         }));

                    }

                    RichTxtTranslate.Document = myFlowDocument;
                }));

            });
            RichTxtTranslate.AppendText("联网翻译中,请稍后...");
        }
        #endregion

        #region 百度翻译
        private void BaiduT()
        {
            RichTxtTranslate.Document.Blocks.Clear();
            var task = new Task<string>(() =>
            {
                // Uses the static BaiduTranslator.TranslateAuto, so this window holds no Baidu
                // state of its own.
                return BaiduTranslator.TranslateAuto(TranslateWords);
            });
            task.Start();
            // Baidu and Google return plain strings, so the result, or the error if the request
            // threw, replaces the placeholder as unformatted text.
            task.ContinueWith(t =>
            {
                var s = t.IsFaulted ? "错误：" + t.Exception.InnerException.Message : t.Result;
                RichTxtTranslate.Dispatcher.Invoke(new Action(() =>
                {
                    RichTxtTranslate.Document.Blocks.Clear();
                    RichTxtTranslate.AppendText(s);
                }));

            });
            RichTxtTranslate.AppendText("联网翻译中,请稍后...");
        }
        #endregion

        #region 谷歌翻译
        private void GoogleT()
        {
            RichTxtTranslate.Document.Blocks.Clear();

            var task = new Task<string>(() =>
            {
                // Baidu and Google receive the whole text; the 200-character cut applied in
                // YouDaoT is not applied here.
                return googleTranslatorLib.TransAuto(TranslateWords);
            });
            task.Start();
            task.ContinueWith(t =>
            {
                var s = t.IsFaulted ? "错误：" + t.Exception.InnerException.Message : t.Result;
                RichTxtTranslate.Dispatcher.Invoke(new Action(() =>
                {
                    RichTxtTranslate.Document.Blocks.Clear();
                    RichTxtTranslate.AppendText(s);
                }));

            });
            RichTxtTranslate.AppendText("联网翻译中,请稍后...");
        }
        #endregion

        #endregion



        private void TxtFrom_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Clears the input only while it still holds this exact hint text, so clicking into
            // real input keeps it.
            if (TxtFrom.Text == "Please input text!")
            {
                TxtFrom.Text = "";
            }
        }

        #region API选择项
        private void BtnYdApi_OnClick(object sender, RoutedEventArgs e)
        {
            // Each of the four handlers acts only when its button becomes checked. It saves its
            // own flag as true and the other three as false, and unchecks the other buttons, so
            // after the click exactly one choice is saved. Clicking a checked button to uncheck it
            // writes nothing, so the earlier saved choice stays in the file.
            if (BtnYdApi.IsChecked == true)
            {
                WIniFiles.WriteBool("DailySentenceCfg", "UseYdApi", true);
                WIniFiles.WriteBool("DailySentenceCfg", "UseBingApi", false);
                WIniFiles.WriteBool("DailySentenceCfg", "UseGoogleApi", false);
                BtnBingApi.IsChecked = false;
                BtnGoogleApi.IsChecked = false;
                BtnBaiduApi.IsChecked = false;
                WIniFiles.WriteBool("DailySentenceCfg", "UseBaiduApi", false);
            }
        }

        private void BtnGoogleApi_OnClick(object sender, RoutedEventArgs e)
        {
            if (BtnGoogleApi.IsChecked == true)
            {
                WIniFiles.WriteBool("DailySentenceCfg", "UseGoogleApi", true);
                BtnYdApi.IsChecked = false;
                BtnBingApi.IsChecked = false;
                WIniFiles.WriteBool("DailySentenceCfg", "UseYdApi", false);
                WIniFiles.WriteBool("DailySentenceCfg", "UseBingApi", false);
                BtnBaiduApi.IsChecked = false;
                WIniFiles.WriteBool("DailySentenceCfg", "UseBaiduApi", false);
            }
        }

        private void BtnBaiduApi_OnClick(object sender, RoutedEventArgs e)
        {
            if (BtnBaiduApi.IsChecked == true)
            {
                WIniFiles.WriteBool("DailySentenceCfg", "UseBaiduApi", true);
                BtnYdApi.IsChecked = false;
                BtnBingApi.IsChecked = false;
                BtnGoogleApi.IsChecked = false;
                WIniFiles.WriteBool("DailySentenceCfg", "UseGoogleApi", false);
                WIniFiles.WriteBool("DailySentenceCfg", "UseYdApi", false);
                WIniFiles.WriteBool("DailySentenceCfg", "UseBingApi", false);
            }
        }

        private void BtnBingApi_OnClick(object sender, RoutedEventArgs e)
        {
            if (BtnBingApi.IsChecked == true)
            {
                WIniFiles.WriteBool("DailySentenceCfg", "UseBingApi", true);
                BtnYdApi.IsChecked = false;
                BtnBaiduApi.IsChecked = false;
                BtnGoogleApi.IsChecked = false;
                WIniFiles.WriteBool("DailySentenceCfg", "UseGoogleApi", false);
                WIniFiles.WriteBool("DailySentenceCfg", "UseYdApi", false);
                WIniFiles.WriteBool("DailySentenceCfg", "UseBaiduApi", false);
            }
        }
        #endregion
    }
}
