/*
 * Holds the payment page state for the vehicle data screens. It exposes a bound PayUrl, a flag
 * telling whether the settings name a pay page, and two entry points that pass a non-null data
 * object on to the matching parameter setup: the pay page (settings link "pay") asked for that car
 * file or user version. Paying happens on that page; nothing here marks a purchase paid.
 */
using Business.Entity;
using Business.Entity.UserVersionData;
using Frame.Plugin.ViewModel;
using System;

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
        /// True whenever the tenant's settings name a pay page (link "pay").
        /// </summary>
        public bool CustomHomePage => WebViewerViewModel.LinkAddress("pay") != null;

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

        /// <summary>
        /// The pay page for a car file of the catalogue (its file id and title).
        /// </summary>
        private void SetParameterDcar(CarDataView data)
        {
            PayUrl = PayPage("file", data.fileid, data.CarTitle ?? data.Name);
        }

        /// <summary>
        /// The pay page for another customer's user version (its id and title).
        /// </summary>
        private void SetParameterEvvenor(UserVersionData data)
        {
            PayUrl = PayPage("evvenor", data.ucarid, data.title);
        }

        private static string PayPage(string type, string id, string name)
        {
            var page = WebViewerViewModel.LinkAddress("pay");
            if (page == null)
                return null;
            return page + (page.Contains("?") ? "&" : "?") + "type=" + type
                + "&id=" + Uri.EscapeDataString(id ?? "") + "&name=" + Uri.EscapeDataString(name ?? "");
        }
    }
}
