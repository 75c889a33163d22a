/*
 * Code-behind for the account window. It wires a Loaded handler and declares user32 imports for
 * window display affinity and window lookup. A static helper returns either the native handle of a
 * given window, or the handle of a shared HwndSource that is created once and cached in the static
 * Hwnd field.
 */
using Common.UIFrame.View;
using Core.Event;
using Core.Event.ToAccount;
using Core.Extensions;
using Frame.Area.Account.View;
using Frame.Area.Account.ViewModels;
using Frame.Service;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using UILangRD;

namespace Frame.Area.Account
{
    /// <summary>
    /// AccountDefault.xaml 的交互逻辑
    /// </summary>
    public partial class AccountDefault : Common.UIFrame.View.BaseWindow
    {
        /// <summary>
        /// Affinity value in the form SetWindowDisplayAffinity takes as dwAffinity.
        /// </summary>
        const uint WDA_MONITOR = 0x00000001;
        /// <summary>
        /// Shared by every caller of GetWindowHwndSource; it is created on the first call that asks
        /// for a non-window handle and reused afterwards.
        /// </summary>
        public static HwndSource Hwnd = null;
        public AccountDefault()
        {
            InitializeComponent();
            this.Loaded += BaseWindow_Loaded;
        }

        [DllImport("user32.dll")]
        public static extern uint SetWindowDisplayAffinity(IntPtr hWnd, uint dwAffinity);

        [DllImport("user32.dll")]
        public static extern int FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll", ExactSpelling = true, CharSet = CharSet.Auto)]
        public static extern IntPtr GetForegroundWindow();

        private void BaseWindow_Loaded(object sender, RoutedEventArgs e)
        {
        }

        public static IntPtr GetWindowHwndSource(DependencyObject window, bool isHwnd = true)
        {
            var handle = new WindowInteropHelper(window as Window).Handle;
            // Handle stays IntPtr.Zero until the window's native window exists, for example before
            // it is shown, so callers get zero in that case.
            if (handle == IntPtr.Zero)
            {
                return IntPtr.Zero;
            }
            if (isHwnd)
            {
                return handle;
            }
            else
            {
                // With isHwnd false the window's own handle is not returned; the shared source is
                // built only once, and every later call returns that same handle.
                if (Hwnd is null)
                {
                    var _hwnd = PresentationSource.FromVisual(window as Window) as HwndSource;
                    Hwnd = new HwndSource(_hwnd.CompositionTarget.BackgroundColor.G, _hwnd.CompositionTarget.BackgroundColor.R, 0, 0, 0, string.Empty, IntPtr.Zero)
                    {
                        RootVisual = _hwnd.RootVisual,
                        SizeToContent = _hwnd.SizeToContent,
                    };
                    return Hwnd.Handle;
                }
                else
                {
                    return Hwnd.Handle;
                }
            }
        }
    }
}
