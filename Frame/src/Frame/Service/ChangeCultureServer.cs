/*
 * Applies a language: the threads' cultures, the screen texts (LanguageHelper) and the saved
 * choice (appSettings ZenbeVoLanguageKey, read again at the next start).
 */
using Common.UIFrame.View;
using Core.Kernel;
using LanguageResource;
using System.Globalization;
using System.Threading;

namespace Frame.Service
{
    public class ChangeCultureServer : IChangeCultureServer
    {
        public const string LanguageKey = "ZenbeVoLanguageKey";

        public void ChangeCulture(CultureInfo culture)
        {
            Thread.CurrentThread.CurrentCulture = culture;
            Thread.CurrentThread.CurrentUICulture = culture;
            CultureInfo.DefaultThreadCurrentCulture = culture;
            CultureInfo.DefaultThreadCurrentUICulture = culture;
            LanguageHelper.Culture = culture;
            if (CustomConfigurationManager.AppSettings[LanguageKey] != culture.Name)
                CustomConfigurationManager.Save(LanguageKey, culture.Name);
        }
    }
}
