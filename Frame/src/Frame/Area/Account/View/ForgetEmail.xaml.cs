/*
 * Code-behind for the e-mail password recovery view; its constructor only loads the XAML and sets
 * no data context itself.
 */
using System.Windows;
using System.Windows.Controls;
using Frame.Area.Account.ViewModels;
using GalaSoft.MvvmLight.Ioc;

namespace Frame.Area.Account.View
{
    /// <summary>
    /// ForgetEmail.xaml 的交互逻辑
    /// </summary>
    public partial class ForgetEmail : UserControl
    {
        public ForgetEmail()
        {
            InitializeComponent();
        }
    }
}
