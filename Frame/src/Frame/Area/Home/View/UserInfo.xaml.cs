/*
 * The Home page: the signed-in user's profile and balance (UserInfoViewModel, loaded each time the
 * page is shown), with coupon activation, the vehicle photo viewer and back.
 */
using Common.UIFrame.View;
using Frame.Area.Home.ViewModel;
using Frame.Plugin.View;
using System.Windows;
using System.Windows.Controls;

namespace Frame.Area.Home.View
{
    public partial class UserInfo : UserControl
    {
        public UserInfo()
        {
            InitializeComponent();
            DataContext = new UserInfoViewModel();
            Loaded += (s, e) => (DataContext as ViewModelDefault)?.ViewLoaded();
        }

        private void OnPhotos(object sender, RoutedEventArgs e)
        {
            ImgViewer.ShowVehiclePictures(Window.GetWindow(this));
        }
    }
}
