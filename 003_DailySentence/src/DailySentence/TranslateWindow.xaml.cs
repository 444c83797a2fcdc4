/*
 * Looks up a text through a YoudaoFanyi instance when the window loads, and shows the results in a
 * rich text box. The Loaded handler starts the lookup on a background task and shows a waiting
 * message. A continuation then goes back to the UI thread and replaces that message with the error
 * or with a colored document built from the instance's properties. The menu opens another window
 * of the same kind for the selected text.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using YoudaoFanyiApi;

namespace DailySentence
{
    /// <summary>
    /// TranslateWindow.xaml 的交互逻辑
    /// </summary>
    public partial class TranslateWindow
    {
        public TranslateWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The Loaded handler reads this, so it must be set before the window is shown.
        /// </summary>
        public string TranslateWords { get; set; }

        /// <summary>
        /// Fanyi fills this on the worker task, and the continuation reads it only after that task
        /// has ended.
        /// </summary>
        private YoudaoFanyi youdao = new YoudaoFanyi();

        private void TranslateWindow_OnLoaded(object sender, RoutedEventArgs e)
        {
            // Empties the box's initial content, so the waiting message below is its only text.
            RichTxtTranslate.Document.Blocks.Clear();
            var task = new Task<string>(() =>
            {
                youdao.Fanyi(TranslateWords);
                return string.Format("{0}{1}\r\n{2}\r\n{3}", TranslateWords,
                    string.IsNullOrEmpty(youdao.音标) ? "" : string.Format("[{0}]", youdao.音标),
                    youdao.翻译, youdao.基本释义);
            });
            task.Start();
            // Runs even when the lookup task faults, and then shows the error; otherwise the youdao
            // properties are read directly here.
            task.ContinueWith(t =>
            {
                // Invoke waits for the UI thread, which is still running this handler, so the
                // waiting message appended below is in place before this clears it.
                RichTxtTranslate.Dispatcher.Invoke(new Action(() =>
                {
                    RichTxtTranslate.Document.Blocks.Clear();
                    if (t.IsFaulted)
                    {
                        RichTxtTranslate.AppendText("错误：" + t.Exception.InnerException.Message);
                        return;
                    }
                    // Builds paragraphs in a fixed order: the word with its 音标 in brackets, then
                    // 翻译, 基本释义 and 网络释义, each under a violet heading.
                    var flowDocument = new FlowDocument();
                    flowDocument.Blocks.Add(new Paragraph(new Run()
                    {
                        Foreground = new SolidColorBrush(Colors.DodgerBlue),
                        Text =
                            string.Format("{0}{1}", TranslateWords,
                                string.IsNullOrEmpty(youdao.音标) ? "" : string.Format("[{0}]", youdao.音标))
                    }));
                    flowDocument.Blocks.Add(new Paragraph(new Run() {Foreground = new SolidColorBrush(Colors.BlueViolet), Text = "翻译结果："}));
                    flowDocument.Blocks.Add(new Paragraph(new Run() {Foreground = new SolidColorBrush(Colors.Black), Text = youdao.翻译}));
                    flowDocument.Blocks.Add(new Paragraph(new Run() { Foreground = new SolidColorBrush(Colors.BlueViolet), Text = "基本释义：" }));
                    flowDocument.Blocks.Add(new Paragraph(new Run() { Foreground = new SolidColorBrush(Colors.Black), Text = youdao.基本释义 }));
                    flowDocument.Blocks.Add(new Paragraph(new Run() { Foreground = new SolidColorBrush(Colors.BlueViolet), Text = "网络释义：" }));
                    flowDocument.Blocks.Add(new Paragraph(new Run() { Foreground = new SolidColorBrush(Colors.Black), Text = youdao.网络释义 }));
                    RichTxtTranslate.Document = flowDocument;
                }));
            });
            RichTxtTranslate.AppendText("翻译中,请稍后...");
        }

        private void MenTranslationWord_OnClick(object sender, RoutedEventArgs e)
        {
            var translateWindow = new TranslateWindow();
            translateWindow.TranslateWords = RichTxtTranslate.Selection.Text;
            // ShowDialog blocks this window until the new one closes, and the new lookup uses the
            // selected text, which may be empty.
            translateWindow.ShowDialog();
        }
    }
}
