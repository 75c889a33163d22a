/*
 * Holds an empty manual-control user control and the small setting dialogs. SettingMoveUnitWin
 * shows the given move unit and closes on OK (DialogResult true, the value in MoveUnit) only when
 * the text is a number from 0.1 to 50. It reports empty input in a separate dialog and other
 * errors in its own red text line. The arc, panel and rectangle-size dialogs close with their
 * view model's confirm command (their OK) and without a result on their cancel button.
 */
using CanvasView.ViewModel;
using Common.UIFrame.Flow;
using Common.UIFrame.View;
using Common.UIFrame.Windows;
using LangRD;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace CanvasView.Design.View
{
    /// <summary>
    /// ManualCtrl.xaml 的交互逻辑
    /// </summary>
    public partial class ManualUserCtrl : UserControl
    {
        public ManualUserCtrl()
        {
            InitializeComponent();
        }
    }

    #region 弹出框
    /// <summary>
    /// SettingMoveUnitWin.xaml 的交互逻辑
    /// </summary>
    public partial class SettingMoveUnitWin : BaseWindow
    {
        /// <summary>
        /// 确定的移动单位
        /// </summary>
        public double MoveUnit;

        public SettingMoveUnitWin(string moveUnit)
        {
            InitializeComponent();
            this.txtMoveUnit.Text = moveUnit;
        }
        /// <summary>
        /// Empty text opens a modal dialog and keeps this window open. double.TryParse follows the
        /// current culture's number format. Bounds are inclusive: 0.1 and 50 pass, while 0.05 or
        /// 50.5 show the range message. Each error makes txterrorinfo visible and returns, so Close
        /// runs only for a valid value.
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            if (String.IsNullOrEmpty(this.txtMoveUnit.Text))
            {
                // The dialog's text is set from the translated t_024 resource before it is shown.
                Dialog win = new Dialog("t_024", "0_002", DialogType.OK); //移动单位不能为空
                win.txterrorinfo.Text = LangResource.Instance.TransString("t_024");
                win.ShowDialog();
                return;
            }
            else
            {
                double value = 0;
                bool yes = double.TryParse(this.txtMoveUnit.Text, out value);
                if (!yes)
                {
                    txterrorinfo.Visibility = Visibility.Visible;
                    txterrorinfo.Text = LangResource.Instance.TransString("t_099"); //输入格式错误
                    return;
                }
                else if (value < 0.1 || value > 50)
                {
                    txterrorinfo.Visibility = Visibility.Visible;
                    txterrorinfo.Text = "移动单位允许范围0.1～50"; //超出允许范围
                    return;
                }
                this.MoveUnit = value;
            }
            this.DialogResult = true;

        }
        /// <summary>
        /// Cancel closes without checking the text.
        /// </summary>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }

    /// <summary>
    /// SettingArcWin.xaml 的交互逻辑
    /// </summary>
    public partial class SettingArcWin : BaseWindow
    {
        public SettingArcWin()
        {
            InitializeComponent();
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }

    /// <summary>
    /// SettingPanelWin.xaml 的交互逻辑
    /// </summary>
    public partial class SettingPanelWin : BaseWindow
    {
        public SettingPanelWin()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }

    /// <summary>
    /// SettingRectSize.xaml 的交互逻辑
    /// </summary>
    public partial class SettingRectSize : BaseWindow
    {
        public SettingRectSize()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
    #endregion
}
