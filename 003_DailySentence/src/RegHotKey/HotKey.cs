using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace RegHotKey
{
    /// <summary>
    /// 注册系统热键：raises OnHotKey when the window gets WM_HOTKEY for the registered key.
    /// </summary>
    public class HotKey
    {
        [DllImport("user32.dll", SetLastError = true)]
        static extern bool RegisterHotKey(IntPtr hWnd, int id, uint fsModifiers, uint vk);

        [DllImport("user32.dll", SetLastError = true)]
        static extern bool UnregisterHotKey(IntPtr hWnd, int id);

        const int WM_HOTKEY = 0x0312;

        [Flags]
        public enum KeyFlags
        {
            MOD_ALT = 0x1,
            MOD_CONTROL = 0x2,
            MOD_SHIFT = 0x4
        }

        public event Action OnHotKey;

        public IntPtr Handle { get; private set; }
        public int KeyId { get; private set; }

        static int lastKeyId;
        HwndSource source;

        public void RegHotKey(Window window, KeyFlags keyflags, System.Windows.Forms.Keys key)
        {
            Handle = new WindowInteropHelper(window).Handle;
            KeyId = ++lastKeyId;
            if (source == null)
            {
                source = HwndSource.FromHwnd(Handle);
                source.AddHook(WndProc);
            }
            RegisterHotKey(Handle, KeyId, (uint)keyflags, (uint)key);
        }

        public static void UnregHokey(IntPtr hWnd, int keyId)
        {
            UnregisterHotKey(hWnd, keyId);
        }

        IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == WM_HOTKEY && wParam.ToInt32() == KeyId)
            {
                handled = true;
                OnHotKey?.Invoke();
            }
            return IntPtr.Zero;
        }
    }
}
