/*
 * Collects a coupon number and an optional password and activates the coupon for the signed-in
 * user. The labels and format hints are fixed strings exposed as bindable properties. ActiveCmd
 * validates the number and sends one recharge request (BusinessBll.Submit) for the signed-in
 * customer; on success it shows a confirmation and navigates back. CodeCmd only navigates back.
 */
using Business;
using Business.Bll;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;
using Common.UIFrame.View;
using Business.ZMessageBox;
using GalaSoft.MvvmLight.Command;
namespace Frame.Area.Home.ViewModel
{
    public class CouponViewModel : ViewModelDefault
    {
        private string titlecontent = "优惠券激活";
        private string _codename = "优惠券卡号：";
        private string _tipcodename = "格式：1A2B3C4D5E";
        private string _secretname = "优惠券密码：";
        private string _secretTip = "格式：123456";
        private string code;
        private string secret;
        /// <summary>
        /// Decides whether the password counts: it starts collapsed, and while it is not Visible an
        /// empty password is sent whatever Secret holds.
        /// </summary>
        private Visibility secretVis = Visibility.Collapsed;
        /// <summary>
        /// Nothing is loaded at construction; the labels keep their initial text until bindings
        /// change them, and Code and Secret stay null until the user types.
        /// </summary>
        public CouponViewModel()
        {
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

        public string CodeName
        {
            get { return this._codename; }
            set
            {
                this._codename = value;
                FirePropertyChanged(() => this.CodeName);
            }
        }

        public string TipCodeName
        {
            get { return this._tipcodename; }
            set
            {
                this._tipcodename = value;
                FirePropertyChanged(() => this.TipCodeName);
            }
        }

        public string SecretName
        {
            get { return this._secretname; }
            set
            {
                this._secretname = value;
                FirePropertyChanged(() => this.SecretName);
            }
        }

        public string SecretTip
        {
            get { return this._secretTip; }
            set
            {
                this._secretTip = value;
                FirePropertyChanged(() => this.SecretTip);
            }
        }

        public string Code
        {
            get
            {
                return this.code;
            }
            set
            {
                this.code = value;
                FirePropertyChanged(() => this.Code);
            }
        }

        public string Secret
        {
            get
            {
                return this.secret;
            }
            set
            {
                this.secret = value;
                FirePropertyChanged(() => this.Secret);
            }
        }

        public Visibility SecretVis
        {
            get
            {
                return this.secretVis;
            }
            set
            {
                this.secretVis = value;
                FirePropertyChanged(() => this.SecretVis);
            }
        }

        public override void ViewLoaded()
        {
            base.ViewLoaded();
        }

        private void LoadCustomer()
        {
        }

        private void LoadBalance()
        {
        }

        private ICommand codecmd;
        public ICommand CodeCmd
        {
            get
            {
                if (this.codecmd == null)
                {
                    this.codecmd = new RelayCommand(OnCodeCmd);
                }

                return this.codecmd;
            }
        }

        /// <summary>
        /// Only navigates back; no request is sent.
        /// </summary>
        private void OnCodeCmd()
        {
            NavigationService.GoBack();
        }

        private ICommand activecmd;
        public ICommand ActiveCmd
        {
            get
            {
                if (this.activecmd == null)
                {
                    this.activecmd = new RelayCommand(OnActiveCmd);
                }
                return this.activecmd;
            }
        }

        /// <summary>
        /// Checks run in order and stop at the first failure: an empty number first, then the
        /// number pattern (letters and digits). Each failure shows its own message box, and no request
        /// is sent.
        /// </summary>
        private void OnActiveCmd()
        {
            // 验证
            if (string.IsNullOrEmpty(Code))
            {
                ZMessageBox.Confirm("温馨提示", "优惠券卡号不能为空！", ZMessageBoxStyle.RedButton);
                return;
            }
            if (!Regex.IsMatch(this.Code, "^[0-9A-Za-z]+$"))
            {
                ZMessageBox.Confirm("温馨提示", "请输入正确的优惠券卡号！", ZMessageBoxStyle.RedButton);
                return;
            }


            // 激活优惠券
            RechargeCouponInput v1api = new RechargeCouponInput();
            v1api.No = this.Code;
            // Secret is sent only while the password area is visible; otherwise an empty password
            // goes out, so a hidden leftover value is never submitted.
            if (this.SecretVis == Visibility.Visible)
            {
                v1api.Secret = this.Secret;
            }
            else
            {
                v1api.Secret = "";
            }
            // The signed-in customer is the account the coupon is activated for.
            v1api.CustomerId = UserManage.Instance.CustomerId;
            v1api.TenantId = AppManage.Instance.TenantId;
            // Success is decided by Result.IsSuccess. On failure the server's own Message is shown
            // and the view stays open, so the user can correct the input and try again.
            var resultstr = BusinessBll.Submit(v1api);
            if (resultstr.IsSuccess)
            {
                ZMessageBox.Confirm("激活优惠券成功", "已成功激活优惠券，现在可使用微详查APP进行积分充值或查询服务！", ZMessageBoxStyle.RedButton);
                NavigationService.GoBack();
            }
            else
            {
                ZMessageBox.Confirm("温馨提示", resultstr.Message, ZMessageBoxStyle.RedButton);
                return;
            }
        }
    }
}
