/*
 * Code-behind for the sign-in view; its constructor only loads the XAML and sets no data context
 * itself.
 */
using Core.Extensions;
using Frame.Area.Account.ViewModels;
using GalaSoft.MvvmLight.Ioc;
using System.Windows;
using System.Windows.Controls;

namespace Frame.Area.Account.View
{
    /// <summary>
    /// Login.xaml 的交互逻辑
    /// </summary>
    public partial class Login : UserControl
    {
        public Login()
        {
            InitializeComponent();
        }
    }
}
