/*
 * Shows an about dialog whose two link buttons open a web page with Process.Start and then close
 * it; dragging with the left button moves the window.
 */
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;

namespace DailySentence
{
    /// <summary>
    /// AboutWindow.xaml 的交互逻辑
    /// </summary>

    public partial class AboutWindow : Window
    {
        public AboutWindow()
        {
            InitializeComponent();
        }

        private void BtnClose_OnClick(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void BtnBlog_OnClick(object sender, RoutedEventArgs e)
        {
           Process.Start("http://blog.example/");
           this.Close();
        }
      private void BtnMyQuickStart_OnClick(object sender, RoutedEventArgs e)
      {
         Process.Start("http://quickstart.example/");
         this.Close();
      }

        private void AboutWindow_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove throws unless the left button is pressed, so this check keeps other buttons
            // from reaching it.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
               DragMove(); 
            }
        }
    }
}
