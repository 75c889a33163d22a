/*
 * The one message box of the client. Show puts a text in front of the user and tells whether
 * the user went on (OK) or turned back (Cancel). The parts' own message-box names (MxMessageBox,
 * CustomMessageBox, WinForm.MessageBox, ...) all call it. Handler is the box actually shown: a
 * WPF MessageBox unless a host or a test puts another in its place.
 */
using System;
using System.Windows;

namespace Common
{
    public static class MessageService
    {
        /// <summary>
        /// Shows (text, title, whether Cancel is offered) and returns true unless Cancel was chosen.
        /// </summary>
        public static Func<string, string, bool, bool> Handler { get; set; } = ShowWindow;

        public static bool Show(string text, string title = "", bool showCancel = false)
        {
            return Handler(text ?? string.Empty, title ?? string.Empty, showCancel);
        }

        private static bool ShowWindow(string text, string title, bool showCancel)
        {
            return MessageBox.Show(text, title, showCancel ? MessageBoxButton.OKCancel : MessageBoxButton.OK) != MessageBoxResult.Cancel;
        }
    }
}
