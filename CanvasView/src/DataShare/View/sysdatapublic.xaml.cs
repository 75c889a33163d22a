/*
 * Code-behind for the part-type picker that OnSysFilePublic shows modally; after loading the XAML
 * it sets cbPart's DropDownHeight to 150, and OK closes it with true.
 */
using Business.Entity.CarPart;
using Common.UIFrame.View;
using SKIN;
using SKIN.BaseControl;
using System.Windows.Controls;

namespace CanvasView.DataShare.View
{
    /// <summary>
    /// sysdatapublic.xaml 的交互逻辑
    /// </summary>
    public partial class SysDataPublic : BaseWindow
    {
        public SysDataPublic()
        {
            this.InitializeComponent();
            this.cbPart.DropDownHeight = 150;
           
        }

        private void Ok_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.DialogResult = true;
        }
    }
}
