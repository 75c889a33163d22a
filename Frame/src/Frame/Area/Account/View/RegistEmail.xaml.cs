/*
 * Code-behind for the e-mail registration view; it loads its XAML and sets no data context itself.
 */
using Frame.Area.Account.ViewModels;
using GalaSoft.MvvmLight.Ioc;
using System.Windows.Controls;

namespace Frame.Area.Account.View
{
    /// <summary>
    /// RegistEmail.xaml 的交互逻辑
    /// </summary>
    public partial class RegistEmail : UserControl
    {
        public RegistEmail()
        {
            InitializeComponent();
        }
    }
}
