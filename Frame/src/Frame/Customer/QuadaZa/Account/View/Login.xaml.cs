/*
 * Code-behind for the account login control, which only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;


namespace Frame.Customer.QuadaZa.Account.View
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
