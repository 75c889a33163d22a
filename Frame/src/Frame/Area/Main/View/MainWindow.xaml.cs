/*
 * The shell window shown after login (IFrameService "Main"): TopMenu above, LeftMenu on the left,
 * MainViewCtrl with the selected area in the middle.
 */
using Common.UIFrame.View;

namespace Frame.Area.Main.View
{
    public partial class MainWindow : BaseWindow
    {
        public MainWindow()
        {
            InitializeComponent();
        }
    }
}
