/*
 * Code-behind for the payment window, which derives from BaseWindow: its web page shows the view
 * model's PayUrl, and again whenever PayUrl changes.
 */
using Common.UIFrame.View;
using Frame.Area.CarData.ViewModels;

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
            DataContextChanged += (s, e) =>
            {
                if (e.NewValue is PaymentViewModel vm)
                {
                    webPage.Navigate(vm.PayUrl);
                    vm.PropertyChanged += (o, a) =>
                    {
                        if (a.PropertyName == nameof(PaymentViewModel.PayUrl))
                            webPage.Navigate(vm.PayUrl);
                    };
                }
            };
        }
    }
}
