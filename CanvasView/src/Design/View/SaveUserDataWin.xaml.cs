/*
 * Code-behind for the pop-up that saves custom user data; the constructor only loads its XAML, an
 * empty grid.
 */
using Common.UIFrame.View;
using CanvasView.Design;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;

namespace CanvasView.Design.View
{
    /// <summary>
    /// 保存自定义数据弹窗
    /// </summary>
    public partial class SaveUserDataWin : BaseWindow
    {
        public SaveUserDataWin()
        {
            InitializeComponent();

        }
    }
}
