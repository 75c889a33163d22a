/*
 * Code-behind for the comment window, a BaseWindow whose constructor only loads its XAML, which
 * holds an empty grid.
 */
using Common.UIFrame.Control;
using Common.UIFrame.View;
using SKIN;
using System.Windows;
using System.Windows.Controls;

namespace CanvasView.Design.View
{
    /// <summary>
    /// CommentWin.xaml 的交互逻辑
    /// </summary>
    public partial class CommentWin : BaseWindow
    {
        public CommentWin()
        {
            InitializeComponent();
        }
    }
}
