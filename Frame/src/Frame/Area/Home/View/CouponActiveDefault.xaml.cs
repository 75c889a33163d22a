/*
 * Coupon activation page, pushed over the Home page (CouponViewModel, declared in the XAML).
 */
using System.Windows.Controls;

namespace Frame.Area.Home.View
{
    public partial class CouponActiveDefault : UserControl
    {
        public CouponActiveDefault()
        {
            InitializeComponent();
        }
    }
}
