/*
 * Code-behind for the help panel shown inside AutolayoutWin (the tip text, AlyTip); it only loads
 * its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace CanvasView.Design.View
{
    public partial class AutolayoutHelper : UserControl
    {
        public AutolayoutHelper()
        {
            InitializeComponent();
        }
    }
}
