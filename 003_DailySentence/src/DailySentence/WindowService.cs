/*
 * Defines an attachable bool property, EscapeClosesWindow, that makes a Window close when Escape
 * is pressed; its change callback adds or removes a PreviewKeyDown handler.
 */
using System.Windows;
using System.Windows.Input;

namespace DailySentence
{
    public static class WindowService
    {
        public static readonly DependencyProperty EscapeClosesWindowProperty =
            DependencyProperty.RegisterAttached(
                "EscapeClosesWindow",
                typeof(bool),
                typeof(WindowService),
                new FrameworkPropertyMetadata(false, OnEscapeClosesWindowChanged));

        public static bool GetEscapeClosesWindow(DependencyObject d) =>
            (bool)d.GetValue(EscapeClosesWindowProperty);

        public static void SetEscapeClosesWindow(DependencyObject d, bool value) =>
            d.SetValue(EscapeClosesWindowProperty, value);

        /// <summary>
        /// Subscribes while the value is true and unsubscribes when it turns false. Elements that
        /// are not a Window are ignored.
        /// </summary>
        private static void OnEscapeClosesWindowChanged(DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            if (d is Window window)
            {
                // Removing the handler first keeps at most one subscription, so setting true again
                // does not attach a second handler.
                window.PreviewKeyDown -= Window_PreviewKeyDown;
                if ((bool)e.NewValue) window.PreviewKeyDown += Window_PreviewKeyDown;
            }
        }

        /// <summary>
        /// PreviewKeyDown tunnels down from the window, so Escape reaches this handler even when a
        /// focused child control would handle the key.
        /// </summary>
        private static void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            var window = (Window)sender;
            if (e.Key == Key.Escape) window.Close();
        }
    }
}
