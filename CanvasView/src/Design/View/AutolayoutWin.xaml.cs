/*
 * Hosts the automatic layout dialog. The constructor builds an AutolayoutViewModel over the given
 * canvas and design view model and binds it as DataContext, and closing the window calls its
 * Clear. The rest is window handling: dragging from the grid, toggling the help panel, and
 * filtering text typed into any TextBox.
 */
using CanvasView.ViewModel;
using Common.UIFrame.Control;
using Common.UIFrame.View;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace CanvasView.Design.View
{
    /// <summary>
    /// AutolayoutWin.xaml 的交互逻辑
    /// </summary>
    public partial class AutolayoutWin : BaseWindow
    {
        private AutolayoutViewModel _viewModel;
        public AutolayoutWin(CanvasEx canvas, DesignViewModel dvm)
        {
            InitializeComponent();

            this.DataContext = _viewModel = new AutolayoutViewModel(this, canvas, dvm);
        }

        private void BaseWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            _viewModel.Clear();
        }

        private void Grid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Lets the window be moved by pressing on any part of the grid that does not handle
            // the press itself.
            if (e.ChangedButton == MouseButton.Left)
                this.DragMove();
        }

        private void btnHelper_Click(object sender, RoutedEventArgs e)
        {
            // Keeps the panel's visibility, the button's tooltip and its arrow glyph in step.
            // Collapsed rather than Hidden lets the grid's Auto row shrink to nothing.
            if (this.helpBox.Visibility == Visibility.Collapsed)
            {
                this.helpBox.Visibility = Visibility.Visible;
                this.btnHelper.ToolTip = "关闭";
                this.btnHelper.Content = "       ▲       ";
            }
            else
            {
                this.helpBox.Visibility = Visibility.Collapsed;
                this.btnHelper.ToolTip = "帮助";
                this.btnHelper.Content = "       ▼       ";
            }
        }

        /// <summary>
        /// 设置TextBox只能输入数字
        /// </summary>
        private void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // A window-level style wires every TextBox here to this handler. Enter arrives as "\r"
            // and moves focus to the window, so the box loses focus instead of the character being
            // checked. Any other text is blocked unless NumberValidation accepts it.
            if (e.Text == "\r")
                this.Focus();
            else
                e.Handled = !Common.UIFrame.Library.InputValidation.NumberValidation(e.Text);
        }
    }
}
