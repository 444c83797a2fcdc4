/*
 * Static helpers for a desktop app: an INI settings file, bringing the desktop shell window to the
 * front, downloading voice files, measuring text width, managing a per-user Run registry entry,
 * and checking network reachability. The members share no state apart from the INI field, so they
 * can be called in any order. Most of them catch all exceptions and report failure as false or
 * null rather than throwing.
 */
using System;
using System.Collections;
using System.Net;
using System.IO;
using System.Net.NetworkInformation;
using Microsoft.Win32;
using System.Diagnostics;
using System.Windows.Media;
using System.Runtime.InteropServices;
using System.Text;
using System.Globalization;



namespace DailySentence
{
    class Share
    {

        /// <summary>
        /// Created once on first use of the class, from the application's base directory; that
        /// directory path already ends with a separator, so plain concatenation gives the full file
        /// path.
        /// </summary>
        public static ReadWriteIni.IniFiles WIniFiles = new ReadWriteIni.IniFiles(AppDomain.CurrentDomain.BaseDirectory + @"DailySentenceCfg.ini");



        /// <summary>
        /// 回到桌面
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll", SetLastError = true)]
        static extern bool BringWindowToTop(IntPtr hWnd);

        [DllImport("User32.dll", SetLastError = true)]
        static extern IntPtr SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll", SetLastError = true)]
        static extern IntPtr GetForegroundWindow();

        /// <summary>
        /// First blocks, without sleeping, until at least one process named explorer exists. Then
        /// it tries up to 50 times, 100 ms apart (about 5 seconds), to bring the shell window to
        /// the front.
        /// </summary>
        static public bool IsGoToDesktop()
        {
            Process[] process;
            do
            {
                process = Process.GetProcessesByName("explorer");
            } while (process.Length < 1);
            IntPtr DesktopShellWindow = FindWindow("ApplicationManager_DesktopShellWindow", null);


            int attempts = 0;
            while (true)
            {
                if (DesktopShellWindow != IntPtr.Zero)
                {
                    BringWindowToTop(DesktopShellWindow);
                    SetForegroundWindow(DesktopShellWindow);

                    // The foreground check is the only exit that keeps a non-zero handle, so the
                    // method returns true only when the window really became the foreground
                    // window.
                    if (GetForegroundWindow() == DesktopShellWindow)
                    {
                        break;
                    }

                    // Clearing the handle makes the next round look the window up again instead of
                    // retrying a stale handle.
                    DesktopShellWindow = IntPtr.Zero;
                }


                attempts = attempts + 1;
                if (attempts == 50)
                {
                    break;
                }

                System.Threading.Thread.Sleep(100);


                DesktopShellWindow = FindWindow("ApplicationManager_DesktopShellWindow", null);
            }

            if (DesktopShellWindow != IntPtr.Zero)
            {
                return true;
            }


            return false;
        }


        #region downloadMediaFile 网络上下载文件


        /// <summary>
        /// storagePath must end with a separator, because the Voice folder name is appended
        /// directly. Any exception, such as a bad URL or a failed request, returns false.
        /// </summary>
        static public Boolean downloadMediaFile(String url, String storagePath, String name)
        {
            try
            {
                WebClient wc = new WebClient();
                String localFile = storagePath + @"Voice\" + name;

                if (!Directory.Exists(storagePath + @"Voice\"))
                {
                    Directory.CreateDirectory(storagePath + @"Voice\");
                }

                // A file that already exists counts as success and is not downloaded again, even
                // if it is incomplete.
                if (File.Exists(localFile))
                {
                    return true;
                }
                wc.DownloadFile(new Uri(url), localFile);
                return true;
            }
            catch (System.Exception)
            {

                return false;
            }
        }

        #endregion


        #region 求一个字符串的实际长度

        /// <summary>
        /// Lays the text out with WPF in one line and returns its width in device-independent
        /// pixels. Trailing spaces count, so "ab  " measures wider than "ab".
        /// </summary>
        public static double MeasureTextWidth(string text, double fontSize, string fontFamily)
        {
            FormattedText ft = new FormattedText(
                text, CultureInfo.InvariantCulture,
                System.Windows.FlowDirection.LeftToRight,
                new Typeface(fontFamily), fontSize, Brushes.Black
              );

            return ft.WidthIncludingTrailingWhitespace;
        }

        #endregion


        #region 开机自动启动方法

        //定义一个开机自启动函数
        //param RegKeyName 程序名 HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\Run下的项名
        //param FileName  程序启动路径 :可执行文件的绝对路径
        public static Boolean RunWhenStart(Boolean started, string exeName, string path)
        {
            // With started true, the value named exeName is written with path as its data. With
            // started false, that value is deleted.
            RegistryKey currentUser = Registry.CurrentUser;
            RegistryKey runKey = currentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run", true);
            if (runKey == null)
            {
                runKey = currentUser.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run");
            }
            if (started == true)
            {

                try
                {

                    runKey.SetValue(exeName, path);
                    runKey.Close();
                }
                catch
                {
                    return false;
                }
            }
            else
            { //开机自动运行被取消    
                try
                {
                    // DeleteValue throws when no value has that name, so cancelling an entry that
                    // was never set returns false.
                    runKey.DeleteValue(exeName);
                    runKey.Close();
                }
                catch
                {
                    return false;
                }

            } //end else
            return true;

        }

        /// <summary>
        /// 检查是否已经作为开机自启动
        /// </summary>
        /// <param name="name">启动项名</param>
        /// <returns></returns>
        public static bool IsAutoStartup(string name)
        {
            bool isStart = false;
            RegistryKey currentUser = Registry.CurrentUser;
            RegistryKey runKey = currentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run", true);
            try
            {
                // If the Run key is missing, runKey is null and the exception is swallowed, so
                // the result is false; a value that is not a string also gives false.
                string value = (string)runKey.GetValue(name);
                isStart = !string.IsNullOrEmpty(value);
            }
            catch (Exception)
            {
            }
            finally
            {
                runKey?.Close();
            }
            return isStart;

        }


        #endregion


        #region 检测指定网址是否可以访问

        /// <summary>
        /// Any exception from creating or sending the request gives false. This includes an
        /// unsupported scheme, a timeout, or, for HTTP, an error status code.
        /// </summary>
        public static bool CheckUri(string strUri)
        {

            try
            {
                WebRequest Req = WebRequest.Create(strUri);
                WebResponse wp = Req.GetResponse();
                wp.Close();
                return true;
            }
            catch
            {
                return false;
            }

        }
        #endregion



        #region 测试网络是否通畅

        /// <summary>
        /// Each host gets a 500 ms timeout. With three hosts and one failure, the result is false
        /// and errorCount is 1. An empty array gives true and 0.
        /// </summary>
        public static bool MyPing(String[] urls, out int errorCount)
        {
            bool isOk = true;

            Ping pingControl = new Ping();
            errorCount = 0;

            try
            {
                for (int i = 0; i < urls.Length; i++)
                {
                    PingReply reply = pingControl.Send(urls[i], 500);
                    if (reply.Status != IPStatus.Success)
                    {
                        isOk = false;
                        errorCount++;
                    }
                    Console.WriteLine("Ping " + urls[i] + "    " + reply.Status.ToString());
                }
            }
            catch
            {
                isOk = false;
                errorCount = urls.Length;
            }

            return isOk;
        }
        #endregion


        #region 加载网页源文件

        /// <summary>
        /// Returns the page's lines decoded as GB2312 within a 10-second timeout, or null on any
        /// failure. If the response has no stream, the list is empty.
        /// </summary>
        public static ArrayList GetSource(string PageUrl)
        {
            ArrayList arrHtml = new ArrayList();

            try
            {


                //声明一个请求   
                WebRequest request = WebRequest.Create(PageUrl);
                //设置连接超时时间   
                request.Timeout = 10000;
                using (WebResponse response = request.GetResponse())
                {
                    Stream streamReceive = response.GetResponseStream();
                    Encoding encoding = Encoding.GetEncoding("GB2312");
                    if (streamReceive != null)
                    {
                        StreamReader streamReader = new StreamReader(streamReceive, encoding);
                        string strResult = null;
                        // ReadLine strips line endings, so each entry holds one line of text
                        // without its newline.
                        while ((strResult = streamReader.ReadLine()) != null)
                        {
                            arrHtml.Add(strResult);
                        }
                        streamReceive.Close();
                        streamReader.Close();
                    }
                    return arrHtml;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
        #endregion




    }
}
