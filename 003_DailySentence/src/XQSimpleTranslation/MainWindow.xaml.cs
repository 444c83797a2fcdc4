/*
 * Runs the program as a tray icon with Set, About and Exit entries, and keeps a global hotkey in
 * step with the ini settings. On load it creates its HotKey instance, registers the hotkey from
 * the XQSimpleTranslationCfg values and hides the window. Set opens the settings window with
 * RegHotKey as its callback, so every saved hotkey change swaps the old key for the new one.
 * Pressing the hotkey opens a modal translation window.
 */
using System;
using System.Windows;
using System.Windows.Media.Animation;
using Forms = System.Windows.Forms;
using RegHotKey;
using DailySentence;

namespace XQSimpleTranslation
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// This is the signature of the callback that SetWindow keeps in _HokeyD to ask for
        /// re-registration.
        /// </summary>
        public delegate void HokeyD();

        Forms.NotifyIcon notifyIcon;

        public MainWindow()
        {

            this.InitializeComponent();
            notifyIcon = new Forms.NotifyIcon();
            notifyIcon.BalloonTipText = "XQSimpleTranslation";
            notifyIcon.Text = "XQSimpleTranslation";
            notifyIcon.Icon = System.Drawing.Icon.ExtractAssociatedIcon(Forms.Application.ExecutablePath);
            notifyIcon.Visible = true;
            notifyIcon.ShowBalloonTip(2000);
            Forms.MenuItem menuSet = new Forms.MenuItem("Set");//设置按钮
            menuSet.Click += this.SetWindow;

            Forms.MenuItem menuExit = new Forms.MenuItem("Exit");
            menuExit.Click += this.Close;

            Forms.MenuItem menuAbout = new Forms.MenuItem("About");
            menuAbout.Click += this.AboutWindow;

            Forms.MenuItem[] childen = new [] { menuSet, menuAbout, menuExit };
            notifyIcon.ContextMenu = new Forms.ContextMenu(childen);
        }


      private void SetWindow(object sender, EventArgs e)
      {
         ///打开设置窗口
         DailySentence.SetWindow setWindow = new DailySentence.SetWindow();
         // Every settings window gets this callback, so re-registration always acts on this
         // window's single hotKey instance.
         setWindow._HokeyD = this.RegHotKey;
         setWindow.Show();
      }
      private void AboutWindow(object sender, EventArgs e)
      {
         DailySentence.AboutWindow aboutWindow = new DailySentence.AboutWindow();
         aboutWindow.Show();
      }

      private void Close(object sender, EventArgs e)
      {
         //退出程序
         notifyIcon.Dispose();
         // The tray icon is disposed first so it is removed from the notification area before
         // shutdown.
         Application.Current.Shutdown();
      }


        /// <summary>
        /// 注册快捷键
        /// </summary>

        public void RegHotKey()
        {
            //如果函数执行时出现异常，不用处理还原原来的热键
            string controlKey = Share.WIniFiles.ReadString("XQSimpleTranslationCfg", "ControlKey", "Alt");
            string key = Share.WIniFiles.ReadString("XQSimpleTranslationCfg", "Key", "T");
            System.Windows.Forms.KeysConverter keysConvert = new System.Windows.Forms.KeysConverter();
            // KeysConverter turns the stored letter into a Keys value. For example, Ctrl and T end
            // up as MOD_CONTROL with Keys.T.
            System.Windows.Forms.Keys k = (System.Windows.Forms.Keys)keysConvert.ConvertFromString(key);
            // This starts as no modifier. A ControlKey other than Alt, Ctrl or Shift leaves it at
            // 0.
            HotKey.KeyFlags mod = 0;
            if (string.Equals(controlKey, "Alt", StringComparison.OrdinalIgnoreCase))
            {
                mod = HotKey.KeyFlags.MOD_ALT;
            
            }
            else if (string.Equals(controlKey, "Ctrl", StringComparison.OrdinalIgnoreCase)) 
            {
                mod =HotKey.KeyFlags.MOD_CONTROL;
            }
            else if (string.Equals(controlKey, "Shift", StringComparison.OrdinalIgnoreCase)) 
            {
                mod = HotKey.KeyFlags.MOD_SHIFT;
            }

            //卸载热键
            if (hotKey.Handle != IntPtr.Zero)
            {
                // The previous hotkey is released before IsHotkey is checked, so turning the
                // switch off leaves no hotkey registered.
                HotKey.UnregHokey(hotKey.Handle, hotKey.KeyId);
            }

            bool isRegeditHotkey = Share.WIniFiles.ReadBool("XQSimpleTranslationCfg", "IsHotkey", false);
            if (!isRegeditHotkey) 
            {
                return;
            }
            //注册新热键
            hotKey.RegHotKey(this, mod, k);
            // Removing the handler before adding it keeps a single subscription, since this method
            // runs again after every settings change.
            hotKey.OnHotKey -= hotKey_OnHotKey;
            hotKey.OnHotKey += hotKey_OnHotKey;
        }


        private void hotKey_OnHotKey()
        {
            DailySentence.ToTranslateWindow toTranslate = new DailySentence.ToTranslateWindow();
            toTranslate.ShowDialog();
        }

        HotKey hotKey;
        private void MainWindow_OnLoaded(object sender, RoutedEventArgs e)
        {
            // hotKey must exist before RegHotKey reads its Handle, so it is created here ahead of
            // the first registration.
            hotKey = new HotKey();
            this.RegHotKey();
            // Hiding the window after registration leaves the program reachable only through the
            // tray icon and the hotkey.
            this.Visibility = Visibility.Hidden;
        }


    }

}
