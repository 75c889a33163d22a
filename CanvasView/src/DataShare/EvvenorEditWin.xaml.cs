/*
 * Window bound to itself and showing a single cbPart combo box from XAML; DataContext is set
 * before InitializeComponent so bindings there resolve to this window.
 */
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;
using Common.UIFrame.View;
using Common.UIFrame.Control.List;
using SKIN.BaseControl;

namespace CanvasView.DataShare {
    /// <summary>
    /// EvvenorEditWin.xaml 的交互逻辑
    /// </summary>
    public partial class EvvenorEditWin : BaseWindow {
        public EvvenorEditWin() {
            this.DataContext = this;
            this.InitializeComponent();
        }
    }
}
