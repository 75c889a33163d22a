/*
 * Shows the signed-in user's profile, group, version, campaign and balance, and opens coupon
 * activation. ViewLoaded copies group and version from the C_User session, then calls LoadCustomer
 * and LoadBalance one after the other. Each of these sends one request and fills bindable
 * properties from the result. A 401 from the profile request closes the main window and returns to
 * login. CouponCmd pushes the coupon screen as a modal page, and CloseCmd navigates back.
 */
using Business.Entity;
using System;
using System.Windows;
using System.Windows.Input;
using Common.UIFrame.View;
using Business.HttpRequest;
using Business.Tool;
using Business.ZMessageBox;

namespace Frame.Area.Home.ViewModel
{
    public class UserInfoViewModel : ViewModelDefault
    {
        private string groupname;
        private string version;
        private string titlecontent = "我的信息";
        /// <summary>
        /// Starts as an empty string, not null, so bindings show nothing before the profile loads.
        /// </summary>
        public string customername = "";
        private string linkman;
        private string username;
        private string companyname;
        private string shopname;
        private string shopadd;
        private string campaignname;
        public BalanceEntity balanceentity;
        /// <summary>
        /// Both visibility flags start collapsed. LoadCustomer is the only place that makes the
        /// campaign row visible, and IsAlyVis is only ever set to Collapsed in this class.
        /// </summary>
        private Visibility isAlyVis = Visibility.Collapsed;
        private Visibility isCampaignVis = Visibility.Collapsed;

        public UserInfoViewModel()
        {
        }

        public string GroupName
        {
            get
            {
                return this.groupname;
            }
            set
            {
                this.groupname = value;
                FirePropertyChanged(() => this.GroupName);
            }
        }

        public string Version
        {
            get
            {
                return this.version;
            }
            set
            {
                this.version = value;
                FirePropertyChanged(() => this.Version);
            }
        }

        public string TitleContent
        {
            get { return this.titlecontent; }
            set
            {
                this.titlecontent = value;
                FirePropertyChanged(() => this.TitleContent);
            }
        }

        public string CustomerName
        {
            get
            {
                return this.customername;
            }
            set
            {
                this.customername = value;
                FirePropertyChanged(() => this.CustomerName);
            }
        }

        public string LinkMan
        {
            get
            {
                return this.linkman;
            }
            set
            {
                this.linkman = value;
                FirePropertyChanged(() => this.LinkMan);
            }
        }

        public string UserName
        {
            get
            {
                return this.username;
            }
            set
            {
                this.username = value;
                FirePropertyChanged(() => this.UserName);
            }
        }

        public string CompanyName
        {
            get
            {
                return this.companyname;
            }
            set
            {
                this.companyname = value;
                FirePropertyChanged(() => this.CompanyName);
            }
        }

        public string ShopName
        {
            get
            {
                return this.shopname;
            }
            set
            {
                this.shopname = value;
                FirePropertyChanged(() => this.ShopName);
            }
        }

        public string ShopAdd
        {
            get
            {
                return this.shopadd;
            }
            set
            {
                this.shopadd = value;
                FirePropertyChanged(() => this.ShopAdd);
            }
        }

        public string CampaignName
        {
            get
            {
                return this.campaignname;
            }
            set
            {
                this.campaignname = value;
                FirePropertyChanged(() => this.CampaignName);
            }
        }

        public BalanceEntity BalanceEntity
        {
            get
            {
                return this.balanceentity;
            }
            set
            {
                this.balanceentity = value;
                FirePropertyChanged(() => this.BalanceEntity);
            }
        }

        public Visibility IsAlyVis
        {
            get
            {
                return this.isAlyVis;
            }
            set
            {
                this.isAlyVis = value;
                FirePropertyChanged(() => this.IsAlyVis);
            }
        }

        public Visibility IsCampaignVis
        {
            get
            {
                return this.isCampaignVis;
            }
            set
            {
                this.isCampaignVis = value;
                FirePropertyChanged(() => this.IsCampaignVis);
            }
        }

        public override void ViewLoaded()
        {
            GroupName = C_User.Instance.User.GroupName;
            Version = C_User.Instance.User.VersionCode;
            // The profile loads before the balance. If the profile request returns 401, the
            // balance request is still attempted afterwards, because LoadCustomer only returns.
            LoadCustomer();
            LoadBalance();
            base.ViewLoaded();
        }

        private void LoadCustomer()
        {
            try
            {
                HttpV1CustomerInfo v1api = new HttpV1CustomerInfo();
                v1api.Username = C_User.Instance.User.UserName;
                Result<CustomerInfo> resultstr = new ResultHttpRequest<CustomerInfo>().HttpPostRequest(v1api.GetRequestUrl(), v1api.GetPostData());
                if (resultstr.IsSuccess)
                {
                    CustomerName = resultstr.ResultData.CustomerName;
                    LinkMan = resultstr.ResultData.Linkman;
                    // UserName is taken from the request, not the response, so on success it
                    // always equals the session user name.
                    UserName = v1api.Username;
                    CompanyName = resultstr.ResultData.CompanyName;
                    ShopName = resultstr.ResultData.ShopName;
                    ShopAdd = resultstr.ResultData.ShopAddr;
                    // Status is compared case-insensitively with "true". Any other value,
                    // including null, stops here and leaves the campaign row as it was, which is
                    // collapsed on first load.
                    if (!string.Equals(resultstr.ResultData.Status, "true", StringComparison.OrdinalIgnoreCase))
                    {
                        return;
                    }
                    // An empty or missing campaign name hides the row; otherwise the name is shown
                    // and the row is made visible.
                    if (string.IsNullOrEmpty(resultstr.ResultData.CampaignName))
                    {
                        IsCampaignVis = Visibility.Collapsed;
                        return;
                    }
                    CampaignName = resultstr.ResultData.CampaignName;
                    IsCampaignVis = Visibility.Visible;
                }
                else
                {
                    // Only code 401 is handled: the main window is closed, the login view is
                    // opened, and then the server message is shown. Any other failure leaves the
                    // fields empty and shows no message.
                    if (resultstr.MessageCode == 401)
                    {
                        Loader.Frm_Main.Close();
                        NavigationService.NavigateTo("LoginDefault");
                        ZMessageBox.Confirm("温馨提示", resultstr.Message, ZMessageBoxStyle.RedButton);
                    }
                }
            }
            catch (Exception)
            {
                // Exceptions from the profile request are swallowed, so the balance load still
                // runs afterwards.
                return;
            }
        }

        private void LoadBalance()
        {
            try
            {
                HttpV1Balance v1api = new HttpV1Balance();
                v1api.Username = C_User.Instance.User.UserName;
                Result<BalanceEntity> resultstr = new ResultHttpRequest<BalanceEntity>().HttpPostRequest(v1api.GetRequestUrl(), v1api.GetPostData());
                if (resultstr.IsSuccess)
                {
                    // On success the whole BalanceEntity is replaced, so bindings read every
                    // balance field from the new object.
                    BalanceEntity = resultstr.ResultData;
                    return;
                }
                // A failed response only collapses IsAlyVis and keeps the previous BalanceEntity;
                // unlike the exception path, no message is shown.
                IsAlyVis = Visibility.Collapsed;
            }
            catch (Exception)
            {
                // On an exception the balance is cleared to null before the warning, so bound
                // fields show no stale amount.
                BalanceEntity = null;
                ZMessageBox.Confirm("温馨提示", "账户余额请求异常，请重试", ZMessageBoxStyle.RedButton);
            }
        }


        //退出
        private ICommand closecmd;
        public ICommand CloseCmd
        {
            get
            {
                if (this.closecmd == null)
                {
                    this.closecmd = new RelayCommand(OnCloseCmd);
                }

                return this.closecmd;
            }
        }

        // 退出
        private void OnCloseCmd()
        {
            NavigationService.GoBack();
        }

        // 绑定优惠券
        private ICommand _couponCmd;
        public ICommand CouponCmd
        {
            get
            {
                if (this._couponCmd == null)
                {
                    this._couponCmd = new RelayCommand(OnCouponCmd);
                }
                return this._couponCmd;
            }
        }

        private void OnCouponCmd()
        {
            // The coupon screen is pushed as a modal page on the main window's navigation, so this
            // view stays underneath and can be returned to.
            Loader.Frm_Main.navigation.PushModal(new CouponActiveDefault());
        }
    }
}
