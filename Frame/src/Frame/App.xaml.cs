/*
 * The program's start. It registers the services and view models in SimpleIoc (the child view
 * models before AccountViewModel, whose constructor fetches them), applies the saved language,
 * listens for the frame messages (AccountToDefaultEvent: go to the shell; ChildWindowToMainWindowEvent
 * Change_Language: apply the chosen language and open the current view again) and opens the
 * sign-in window.
 */
using Common.UIFrame.View;
using CommonServiceLocator;
using Core.Event.ToAccount;
using Core.Event.ToMain;
using Core.Extensions;
using Core.Kernel;
using Frame.Area.Account.ViewModels;
using Frame.Service;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;

namespace Frame
{
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            ServiceLocator.SetLocatorProvider(() => SimpleIoc.Default);
            MessageBoxEx.Show = text => MessageBox.Show(text);
            SimpleIoc.Default.Register<FrameService>();
            SimpleIoc.Default.Register<IFrameService>(() => SimpleIoc.Default.GetInstance<FrameService>());
            SimpleIoc.Default.Register<IChangeCultureServer, ChangeCultureServer>();
            SimpleIoc.Default.Register<LoginViewModel>();
            SimpleIoc.Default.Register<ForgetViewModel>();
            SimpleIoc.Default.Register<RegistViewModel>();
            SimpleIoc.Default.Register<AccountViewModel>();
            SimpleIoc.Default.Register<DefaultViewModel>();

            var language = CustomConfigurationManager.AppSettings[ChangeCultureServer.LanguageKey];
            if (!string.IsNullOrEmpty(language))
                SimpleIoc.Default.GetInstance<IChangeCultureServer>().ChangeCulture(new CultureInfo(language));

            var frame = SimpleIoc.Default.GetInstance<FrameService>();
            Messenger.Default.Register<AccountToDefaultEvent>(this, m => frame.SwitchView("Main", null, null), keepTargetAlive: true);
            Messenger.Default.Register<ChildWindowToMainWindowEvent>(this, m =>
            {
                if (m.Operation != ClientOperationEnum.Change_Language.GetDescription() || m.Data == null)
                    return;
                var language = (KeyValuePair<string, string>)m.Data.GetType().GetProperty("language").GetValue(m.Data);
                SimpleIoc.Default.GetInstance<IChangeCultureServer>().ChangeCulture(new CultureInfo(language.Key));
                frame.SwitchView(frame.CurrentView, null, null);
            }, keepTargetAlive: true);
            frame.SwitchView("LoginDefault", null, null);
        }
    }
}
