/*
 * Code-behind that loads an empty user data control layout.
 */
using System.Windows.Controls;

namespace Frame.Area.UserData.View
{
    public partial class UserDataUserCtrl : UserControl
    {
        public UserDataUserCtrl()
        {
            InitializeComponent();
        }
    }
}
