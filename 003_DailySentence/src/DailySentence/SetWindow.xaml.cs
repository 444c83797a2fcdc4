/*
 * Edits the tray program's settings. On load it reads the autostart state, the hotkey switch, and
 * the hotkey's modifier and letter from the XQSimpleTranslationCfg ini section, and shows them.
 * Each change is written back at once. Changes to the hotkey switch, modifier or letter then call
 * _HokeyD so the owner registers the hotkey again from the new values. The owner must set _HokeyD
 * before those controls change.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using Forms = System.Windows.Forms;


namespace DailySentence
{
    /// <summary>
    /// SetWindow.xaml 的交互逻辑
    /// </summary>
    public partial class SetWindow : Window
    {
        public SetWindow()
        {
            InitializeComponent();
        
        }
        private void BtnClose_OnClick(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// The creator sets this to its re-registration method, and it is invoked right after each
        /// hotkey value is saved, so the values just written are the ones registered.
        /// </summary>
        public XQSimpleTranslation.MainWindow.HokeyD _HokeyD;//用于更改热键后重新注册热键

        private void Ini()
        {
            // The autostart state is read from the startup entry itself, not the ini file, under
            // the same name that ChkAutoRun_OnClick writes.
            this.ChkAutoRun.IsChecked = Share.IsAutoStartup("XQSimpleTranslation");
            this.ChkHotkey.IsChecked = Share.WIniFiles.ReadBool("XQSimpleTranslationCfg", "IsHotkey", false);

            // When the keys are absent, the defaults Alt and T give Alt+T, the same defaults the
            // registration code uses.
            string controlKey = Share.WIniFiles.ReadString("XQSimpleTranslationCfg", "ControlKey", "Alt");
            string key = Share.WIniFiles.ReadString("XQSimpleTranslationCfg", "Key", "T");
            string[] controlKeyItems = new string[] { "Ctrl", "Alt", "Shift" };
            string[] keyItems = new string[] { "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "O", "P", "Q", "R", "S", "T", "U", "V", "W", "X", "Y", "Z" };
            CmbControlKey.ItemsSource = controlKeyItems;
            CmbKey.ItemsSource = keyItems;
            // Matching is exact and case-sensitive, so a stored value outside these lists leaves
            // the combo box with no selection.
            foreach (var item in CmbControlKey.Items)
            {
                if (item.ToString() == controlKey)
                {
                    CmbControlKey.SelectedItem = item;
                }
            }

            foreach (var item in CmbKey.Items)
            {
                if (item.ToString() == key)
                {
               CmbKey.SelectedItem = item;
                }
            }
            
        }

        private void SetWindow_OnLoaded(object sender, RoutedEventArgs e)
        {

            Ini();

        }
        //鼠标按下，拖动窗体
        private void SetWindow_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                DragMove();
            }
        }

        private void ChkAutoRun_OnClick(object sender, RoutedEventArgs e)
        {
            if (ChkAutoRun.IsChecked == true)
            {
                // Passes the file path of the assembly that contains this code, so the startup
                // entry points at that file.
                Share.RunWhenStart(true, "XQSimpleTranslation", Assembly.GetExecutingAssembly().Location);
            }
            else
            {
                Share.RunWhenStart(false, "XQSimpleTranslation", Assembly.GetExecutingAssembly().Location);
            }

        }

        //控制键
        private void CmbControlKey_OnSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            try
            {
            // Any exception, including a null selection, a failed write or a failing callback, is
            // shown in a message box instead of leaving the handler.
            string text = CmbControlKey.SelectedItem.ToString();
               Share.WIniFiles.WriteString("XQSimpleTranslationCfg", "ControlKey", text);
                _HokeyD();
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message);
            }
        }
        //热键
        private void CmbKey_OnSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            
            try
            {
               string text = CmbKey.SelectedItem.ToString();
               Share.WIniFiles.WriteString("XQSimpleTranslationCfg", "Key", text);
               _HokeyD();
            }
            catch (Exception ex)
            {

               System.Windows.MessageBox.Show(ex.Message);
            }
        }

        //是否启用快捷键
        private void ChkHotkey_OnClick(object sender, RoutedEventArgs e)
        {
            if (this.ChkHotkey.IsChecked == true)
            {
                Share.WIniFiles.WriteBool("XQSimpleTranslationCfg", "IsHotkey", true);

            }
            else
            {
                Share.WIniFiles.WriteBool("XQSimpleTranslationCfg", "IsHotkey", false);
            }
            // This runs whether the switch goes on or off, because re-registration first
            // unregisters the current hotkey and only registers a new one when IsHotkey is true.
            _HokeyD();
        }

    }
}
