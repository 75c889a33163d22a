/*
 * Code-behind for the draft pop-up window; the constructor only loads its XAML, an empty grid, and
 * adds no behaviour.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using Common.UIFrame.Control;
using Common.UIFrame.View;
using SKIN;
using CanvasView;
using CanvasView.Design;

namespace CanvasView.Design.View
{
    /// <summary>
    /// 草稿弹窗
    /// </summary>
    public partial class ProposeWin : BaseWindow
    {
        public ProposeWin()
        {
            InitializeComponent();

        }
    }
}
