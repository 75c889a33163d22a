/*
 * Code-behind that loads the user data view's menu and content layout.
 */
using System.Windows.Controls;

namespace Frame.Area.UserData.View
{
    public partial class UserDataDefaultView : UserControl
    {
        public UserDataDefaultView()
        {
            InitializeComponent();
        }
    }
}
