/*
 * Shows the signed-in user's profile, group, version, campaign and balance, and opens coupon
 * activation. ViewLoaded copies group and version from the session, then calls LoadCustomer
 * (CustomerBll) and LoadBalance (AccountBll, through the session's balance) one after the other,
 * and fills bindable properties from the results. A session the server has ended (AccountBll logs
 * it out) returns to login. CouponCmd pushes the coupon screen as a modal page, and CloseCmd
 * navigates back.
 */
using Business;
using Business.Bll;
using Business.Cache;
using Business.Entity;
using System;
using System.Windows;
using System.Windows.Input;
using Common.UIFrame.View;
using Business.ZMessageBox;
using Frame.Area.Home.View;
using Frame.Service;
using GalaSoft.MvvmLight.Command;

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
            GroupName = CustomerInfoCache.Instance.CustomerInfoEntity?.group?.Name;
            Version = AppVersionService.CurrentVersion;
            // The profile loads before the balance; a failed profile leaves the fields empty and
            // the balance request is still made.
            LoadCustomer();
            LoadBalance();
            base.ViewLoaded();
        }

        private void LoadCustomer()
        {
            try
            {
                CustomerInfoEntity resultstr = CustomerBll.Instance.GetCustomerInfo();
                if (resultstr != null)
                {
                    // The customer is the company the account belongs to.
                    CustomerName = resultstr.name;
                    LinkMan = resultstr.linkman;
                    // UserName is the session's, the name the account signed in with.
                    UserName = AppSession.Account.UserName;
                    CompanyName = resultstr.name;
                    ShopName = resultstr.shopName;
                    ShopAdd = resultstr.address;
                    // Only an account in a campaign goes on; otherwise the campaign row stays as it
                    // was, which is collapsed on first load.
                    if (!resultstr.IsCampaign)
                    {
                        return;
                    }
                    // An empty or missing product name hides the row; otherwise the name is shown
                    // and the row is made visible.
                    if (string.IsNullOrEmpty(resultstr.Product))
                    {
                        IsCampaignVis = Visibility.Collapsed;
                        return;
                    }
                    CampaignName = resultstr.Product;
                    IsCampaignVis = Visibility.Visible;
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
                // The session's balance is asked for again (AccountBll.GetAccountBalance), so the
                // shell and the account log see the new one too.
                AccountInfoCache.Instance.SetBalanceEntity();
                if (AccountInfoCache.Instance.BalanceEntity != null)
                {
                    // On success the whole BalanceEntity is replaced, so bindings read every
                    // balance field from the new object.
                    BalanceEntity = AccountInfoCache.Instance.BalanceEntity;
                    return;
                }
                // A session the server has ended was logged out by AccountBll, which showed the
                // server's message: the sign-in window is opened (it closes the main window).
                if (AppSession.Account.Token == null)
                {
                    NavigationService.NavigateTo("LoginDefault");
                    return;
                }
                // Any other failed response only collapses IsAlyVis and keeps the previous
                // BalanceEntity; AccountBll has shown its message.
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
            // The coupon screen is pushed as a modal page on the work area's navigation, so this
            // view stays underneath and can be returned to.
            NavigationService.PushModal(new CouponActiveDefault());
        }
    }
}
