/*
 * Message box by text or language key (e.g. "BG521"): the key is looked up in the language texts
 * and the box is shown through MessageService. The answer comes back as OK or Cancel.
 */
using System.Windows;
using LanguageResource;

namespace Common.UIFrame.Core
{
    public static class MxMessageBox
    {
        /// <param name="changeLanguageExtention">text set the key belongs to; all keys share one set here</param>
        /// <param name="isShowSnackbar">shown as an ordinary box here</param>
        public static MessageBoxResult Show(string key, bool isShowCancel = false, int changeLanguageExtention = 0, bool isShowSnackbar = false, string title = "")
        {
            return MessageService.Show(LanguageHelper.GetString(key), title, isShowCancel) ? MessageBoxResult.OK : MessageBoxResult.Cancel;
        }
    }
}
