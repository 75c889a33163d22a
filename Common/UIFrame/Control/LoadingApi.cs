/*
 * The busy cover of the shell's work area: ShowLoading while a screen waits for the server (with
 * the text to show), StopLoading when it is done. Changed tells the shell (MainViewCtrl), with
 * null when loading stops; without a shell nothing is shown.
 */
using System;
using System.Threading;

namespace Common.UIFrame.Control
{
    public static class LoadingApi
    {
        public static event Action<string> Changed;

        /// <param name="cancel">cancelled when the user stops the wait</param>
        public static void ShowLoading(string text, CancellationTokenSource cancel = null, bool canCancel = false)
        {
            Changed?.Invoke(text ?? string.Empty);
        }

        public static void StopLoading()
        {
            Changed?.Invoke(null);
        }
    }
}
