/*
 * Code-behind for the UnauthorizedDeviceCode window, a BaseWindow subclass whose constructor only
 * loads its XAML.
 */
using GalaSoft.MvvmLight.Ioc;
using System.Windows;
using UILangRD;

namespace Frame.Area.Account.View
{
    /// <summary>
    /// UnauthorizedDeviceCode.xaml 的交互逻辑
    /// </summary>
    public partial class UnauthorizedDeviceCode : Common.UIFrame.View.BaseWindow
    {
        public UnauthorizedDeviceCode()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The window is shown modeless, where IsCancel alone closes nothing.
        /// </summary>
        private void OnCancel(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
