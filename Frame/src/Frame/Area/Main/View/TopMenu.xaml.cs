/*
 * The shell's title bar: user and balance (RefreshTitleText), user info, points log, log upload,
 * recharge, settings, the language menu and log out. Log out forgets the session (token, login,
 * user, menu) and goes back to the sign-in window.
 */
using Business.Cache;
using Common.UIFrame.View;
using CommonServiceLocator;
using Frame.Area.Account.ViewModels;
using LanguageResource;
using System.Windows;
using System.Windows.Controls;

namespace Frame.Area.Main.View
{
    public partial class TopMenu : UserControl
    {
        public TopMenu()
        {
            InitializeComponent();
        }

        public void RefreshTitleText()
        {
            var vm = DataContext as DefaultViewModel;
            var balance = vm?.BalanceEntity;
            title.Text = vm == null ? string.Empty : balance == null ? vm.UserName
                : string.Format("{0}    {1}: {2}", vm.UserName, LanguageHelper.GetString("_Balance"), balance.Balance);
        }

        private void OnLogout(object sender, RoutedEventArgs e)
        {
            LoginManageDataCache.LoginOut();
            UserInfoCache.Instance.ModuleItems = null;
            ServiceLocator.Current.GetInstance<IFrameService>().SwitchView("LoginDefault", null, null);
        }
    }
}
