/*
 * Code-behind for the dialog that moves or copies shapes at an equal distance. Its public fields
 * carry the inch switch, the distance value, and whether the value is typed by the user or the
 * preset one the caller passed in ExpVal. OK by copy or move closes it with the distance (mm), the
 * corner type and which of the two was chosen.
 */
using Common.UIFrame.Control;
using CanvasView.Design;
using CanvasView.Design.Control;
using Common.UIFrame.View;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace CanvasView.Design.View
{
    /// <summary>
    /// 扩展窗口
    /// </summary>
    public partial class ExpandForm : BaseWindow
    {
        public bool InchEnable = false;//是否启用英寸
        public double ExpVal = 0; //扩展数值
        public int State = 0; //0：用户选中操作; 1：系统预设 
        public int ExpandType = 0; //0：圆角; 1：尖角; 2：方角
        public bool IsCopy = false; //等距复制（否则等距平移）

        public ExpandForm()
        {
            InitializeComponent();
            Loaded += (s, e) => textBox.Text = Preset;
        }

        /// <summary>
        /// 预设值（显示单位）
        /// </summary>
        private string Preset => (InchEnable ? ExpVal / 25.4 : ExpVal).ToString("0.###", CultureInfo.InvariantCulture);

 

        /// <summary>
        /// 按钮复制/移动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // The copy label and the move button share this handler and are told apart by sender.
            if (!double.TryParse(textBox.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out var value) || value == 0)
            {
                ShowMessage(LangRD.R_CanvasView("canvas_ExpandValue"), Title);
                return;
            }
            ExpVal = InchEnable ? value * 25.4 : value;
            ExpandType = cbxExpandType.SelectedIndex;
            if (sender == label_Copy)  //等距复制
            {
                IsCopy = true;
            }
            else if (sender == button) //等距平移
            {
                IsCopy = false;
            }
            DialogResult = true;
        }

        /// <summary>
        /// 预设
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void P_Preset_Checked(object sender, RoutedEventArgs e)
        {
            State = 1;
            textBox.Text = Preset;
            textBox.IsReadOnly = true;
        }

        /// <summary>
        /// 已选
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void P_Selected_Checked(object sender, RoutedEventArgs e)
        {
            State = 0;
            textBox.IsReadOnly = false;
        }
    }
}
