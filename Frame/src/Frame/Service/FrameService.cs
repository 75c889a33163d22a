/*
 * Swaps the program's top-level window: "LoginDefault"/"Account" opens the sign-in window
 * (AccountDefault over the shared AccountViewModel), "Main" opens the shell (MainWindow over a new
 * DefaultViewModel, so each login builds its menu afresh). The new window becomes the
 * application's main window, the old one is closed, then the callback gets the new window.
 */
using Common.UIFrame.View;
using Frame.Area.Account;
using Frame.Area.Account.ViewModels;
using Frame.Area.Main.View;
using GalaSoft.MvvmLight.Ioc;
using System;
using System.Windows;

namespace Frame.Service
{
    public class FrameService : IFrameService
    {
        private Window current;

        /// <summary>Name of the view now shown.</summary>
        public string CurrentView { get; private set; }

        public void SwitchView(string viewName, Action<object> callback, object parameter)
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                Window next;
                if (viewName == "Main")
                {
                    next = new MainWindow { DataContext = SimpleIoc.Default.GetInstanceWithoutCaching<DefaultViewModel>() };
                }
                else
                {
                    var account = SimpleIoc.Default.GetInstance<AccountViewModel>();
                    account.BackPageCmd.Execute(null);
                    next = new AccountDefault { DataContext = account };
                }
                var old = current;
                current = next;
                CurrentView = viewName;
                Application.Current.MainWindow = next;
                Loader.Frm_Main = next as MainWindow;
                next.Show();
                old?.Close();
                callback?.Invoke(next);
            });
        }
    }
}
