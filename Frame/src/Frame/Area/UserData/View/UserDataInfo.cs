/*
 * Code-behind for the project info control, which only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace Frame.Area.UserData.View
{
    //工程信息
    public partial class UserDataInfo : UserControl
    {
        public UserDataInfo()
        {
            InitializeComponent();
        }
    }
}
