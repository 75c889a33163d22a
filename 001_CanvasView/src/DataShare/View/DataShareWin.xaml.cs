/*
 * Code-behind for the share window; after InitializeComponent loads the XAML it only sets cbPart's
 * DropDownHeight to 150.
 */
using Business.Entity.CarPart;
using Common.Config;
using Common.UIFrame.View;
using Core.TaskPool;
using SKIN;

namespace CanvasView.DataShare.View
{
    /// <summary>
    /// DataShareWin.xaml 的交互逻辑
    /// </summary>
    public partial class DataShareWin : BaseWindow
    {
        public DataShareWin()
        {
            this.InitializeComponent();
            this.cbPart.DropDownHeight = 150;
        }
    }
}
