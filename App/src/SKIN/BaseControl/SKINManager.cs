/*
 * The wait cover and short notices of the SKIN screens: a wait is the shell's busy cover
 * (LoadingApi) with its text, a toast the client's message box (MessageService). CloseProgressFn is
 * what the screen that showed the wait does when the wait is closed.
 */
using System;
using Common;
using Common.UIFrame.Control;

namespace SKIN.BaseControl
{
    public static class SKINManager
    {
        public static Action CloseProgressFn { get; set; }

        public static void ShowProgressWait(string text)
        {
            LoadingApi.ShowLoading(text);
        }

        public static void CloseProgress()
        {
            LoadingApi.StopLoading();
            CloseProgressFn?.Invoke();
        }

        /// <param name="seconds">how long the notice stays (the message box stays until confirmed)</param>
        public static void ShowProgressToast(string text, int seconds = 0)
        {
            MessageService.Show(text);
        }
    }
}
