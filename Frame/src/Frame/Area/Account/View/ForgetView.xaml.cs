/*
 * Code-behind for the password recovery view; its constructor only loads the XAML markup and sets
 * no data context itself.
 */
using System.Windows;
using System.Windows.Controls;
using Frame.Area.Account.ViewModels;
using GalaSoft.MvvmLight.Ioc;

namespace Frame.Area.Account.View
{
    /// <summary>
    /// ForgetView.xaml 的交互逻辑
    /// </summary>
    public partial class ForgetView : UserControl
    {
        public ForgetView()
        {
            InitializeComponent();
        }
    }
}
