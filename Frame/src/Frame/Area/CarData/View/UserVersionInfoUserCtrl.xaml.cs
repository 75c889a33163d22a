/*
 * Code-behind for the version-info row control; it only loads the XAML layout and its named
 * elements.
 */
using System.Windows.Controls;

namespace Frame.Area.CarData.View
{
    /// <summary>
    /// UserVersionInfoUserCtrl.xaml 的交互逻辑
    /// </summary>
    public partial class UserVersionInfoUserCtrl : UserControl
    {
        public UserVersionInfoUserCtrl()
        {
            InitializeComponent();
        }
    }
}
