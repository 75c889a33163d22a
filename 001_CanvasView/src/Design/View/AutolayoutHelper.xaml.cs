/*
 * Code-behind for the empty help panel shown inside AutolayoutWin; it only loads its XAML.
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
