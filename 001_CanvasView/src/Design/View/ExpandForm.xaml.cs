/*
 * Code-behind for the dialog that moves or copies shapes at an equal distance. Its public fields
 * carry the inch switch, the distance value, and whether the shapes come from the user's selection
 * or a preset.
 */
using Common.UIFrame.Control;
using CanvasView.Design;
using CanvasView.Design.Control;
using Common.UIFrame.View;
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

        public ExpandForm()
        {
            InitializeComponent();
        }

 

        /// <summary>
        /// 按钮复制/移动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // The copy label and the move button share this handler and are told apart by sender.
            // Both branches only call Show, so neither reads ExpVal or State here.
            if (sender == label_Copy)  //等距复制
            {
                Show();
            }
            else if (sender == button) //等距平移
            {
                Show();
            }
        }

        /// <summary>
        /// 预设
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void P_Preset_Checked(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// 已选
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void P_Selected_Checked(object sender, RoutedEventArgs e)
        {

        }
    }
}
