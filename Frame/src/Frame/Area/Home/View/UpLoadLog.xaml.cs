/*
 * The problem feedback page: a note and the log folder sent to the cloud (UpLoadLogViewModel).
 */
using Frame.Area.Home.ViewModel;
using System.Windows.Controls;

namespace Frame.Area.Home.View
{
    public partial class UpLoadLog : UserControl
    {
        public UpLoadLog()
        {
            InitializeComponent();
            DataContext = new UpLoadLogViewModel();
        }
    }
}
