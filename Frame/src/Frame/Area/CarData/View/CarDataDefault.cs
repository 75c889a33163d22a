/*
 * Hosts the car-data area: it hides the main window's preview-search image, places a new
 * CarDataUserCtrl below the carMenu list, and gives that menu keyboard focus.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;


namespace Frame.Area.CarData.View
{
    public partial class CarDataDefault : UserControl
    {
        public CarDataDefault()
        {
            InitializeComponent();
            if (Loader.Frm_Main != null && Loader.Frm_Main.imgPreviewSearch != null)
            {
                Loader.Frm_Main.imgPreviewSearch.Visibility = Visibility.Collapsed;
            }
            CarDataUserCtrl carDataUserCtrl = new CarDataUserCtrl();
            ContentView.Content = carDataUserCtrl;
            carMenu.TrySetKeyboardFocus();
        }

        private void listBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Space is marked handled in the preview stage, so carMenu never receives it; every
            // other key passes through.
            e.Handled = e.Key == Key.Space;
        }

    }


}
