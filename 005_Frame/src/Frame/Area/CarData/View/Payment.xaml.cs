/*
 * Code-behind for the payment window, which derives from BaseWindow and only loads its XAML.
 */
using Common.UIFrame.View;

namespace Frame.Area.CarData.View
{
    /// <summary>
    /// Payment.xaml 的交互逻辑
    /// </summary>
    public partial class Payment : BaseWindow
    {
        public Payment()
        {
            InitializeComponent();
        }
    }
}
