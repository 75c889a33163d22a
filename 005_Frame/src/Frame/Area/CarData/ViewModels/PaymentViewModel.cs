/*
 * Holds the payment page state for the vehicle data screens. It exposes a bound PayUrl, a flag
 * telling whether the pay address differs from the built-in one, and two entry points that pass a
 * non-null data object on to the matching parameter setup.
 */
using Business.Entity;
using Business.Entity.MergePay;
using Business.Entity.UserVersionData;
using Business.Impl.CarConfigService;
using Business.Impl.Login;
using Common.UIFrame.PageModel;
using Common.UIFrame.PageModel.OperationMode;
using Core.Extensions;
using Frame.Service;
using GalaSoft.MvvmLight.CommandWpf;
using LangRD.CarData;
using ZenbeVo.Common.PayUrlCustom;
using ZenbeVo.Connect;
using ZenbeVo.Security;
using Message = ZenbeVo.Connect.Message;
using PMessage = ZenbeVo.Sdp2021.Shared.Message;

namespace Frame.Area.CarData.ViewModels
{
    /// <summary>
    /// 支付
    /// </summary>
    public class PaymentViewModel : Common.UIFrame.View.ViewModelDefault
    {
        public PaymentViewModel()
        {
            
        }

        /// <summary>
        /// 支付窗口的url地址
        /// </summary>
        private string _payUrl;
        public string PayUrl
        {
            get
            {
                return _payUrl;
            }
            set
            {
                _payUrl = value;
                // Raising the change lets a bound payment view pick up the new address as soon as
                // it is assigned.
                RaisePropertyChanged(nameof(PayUrl));
            }
        }

        /// <summary>
        /// True whenever the address from SdpMessenger.GetPayUrl differs from PayConstants.PayUrl;
        /// string.Equals here is ordinal and case-sensitive, so a differently cased address counts
        /// as custom.
        /// </summary>
        public bool CustomHomePage => !SdpMessenger.GetPayUrl().Equals(PayConstants.PayUrl);

        /// <summary>
        /// 设置d车页面支付所需的参数
        /// </summary>
        public void SetDcar(CarDataView data)
        {
            // A null data object leaves the current parameters as they are.
            if (data == null)
            {
                return;
            }
            SetParameterDcar(data);
        }

        /// <summary>
        /// 设置u车页面支付所需的参数
        /// </summary>
        public void SetEvvenor(UserVersionData data)
        {
            if (data == null)
            {
                return;
            }
            SetParameterEvvenor(data);
        }
    }
}
