/*
 * Backs the sign-up screen. It holds every input field, recomputes each field's tip text when the
 * field changes, drives a cascading region picker, and makes three server calls: send a
 * verification code, check a coupon, and register. IsMobileReg chooses the mode, and the
 * validation rules, the code request and the final submit all branch on it to use either Mobile or
 * Email as the account. ViewLoaded must run before input, because it loads or reuses the cached
 * region tree and adds the Mobile and Email rules; SetValidtionRule adds the other rules.
 * Submitting checks every field at once, briefly flags each failing field through the HasError
 * properties, shows one tip for the first failure in a fixed order, and on success switches the
 * frame to the Main view.
 */
using Business;
using Business.Bll;
using Business.Entity;
using Common;
using Common.UIFrame.View;
using CommonServiceLocator;
using Core.Event.ToAccount;
using Frame.Area.Account.View;
using Frame.Service;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using Task = System.Threading.Tasks.Task;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace Frame.Area.Account.ViewModels
{
    /// <summary>
    /// Relies on ViewModelDefault for Set, RaisePropertyChanged, ValidationRules, GetValidation and
    /// the PropertyChangedEx hook. Set only stores and notifies when the new value differs from the
    /// current one.
    /// </summary>
    public class RegistViewModel : ViewModelDefault
    {
        #region 修改
        /// <summary>
        /// True selects mobile registration. Besides storing the flag, the setter shows the email
        /// area for true and collapses it for false. IsEmailReg drives the same EmailAreaShow
        /// property, so whichever of the two was written last decides its visibility. The
        /// constructor sets this to true, so mobile is the default mode.
        /// </summary>
        public bool IsMobileReg
        {
            get => this._isMobileReg;
            set
            {
                base.Set<bool>(ref this._isMobileReg, value, "IsMobileReg");
                if (value)
                {
                    this.EmailAreaShow = Visibility.Visible;
                }
                else
                {
                    this.EmailAreaShow = Visibility.Collapsed;
                }
            }
        }

        public bool MobileShow
        {
            get
            {
                return this._mobileShow;
            }
            set => Set(ref _mobileShow, value, "MobileShow");
        }

        /// <summary>
        /// Mirrors the IsMobileReg setter on EmailAreaShow. The code-sending and submit paths read
        /// only IsMobileReg, so this flag affects visibility alone.
        /// </summary>
        public bool IsEmailReg
        {
            get => this._isEmailReg;
            set
            {
                Set(ref _isEmailReg, value, "IsEmailReg");
                if (value)
                {
                    EmailAreaShow = Visibility.Visible;
                }
                else
                {
                    EmailAreaShow = Visibility.Collapsed;
                }
            }
        }
        public bool EmailShow
        {
            get
            {
                return this._emailShow;
            }
            set => Set(ref _emailShow, value, "EmailShow");
        }
        /// <summary>
        /// All the Tip getters follow one pattern. A non-empty field yields a fixed resource key.
        /// An empty field yields the Msg of the first entry that GetValidation returns for the
        /// field's rule key, or the same fixed key when that result is null or empty. The Mobile
        /// setter raises MobileTip so bindings re-read it after each edit.
        /// </summary>
        public string MobileTip
        {
            get
            {
                if (!string.IsNullOrEmpty(this.Mobile))
                {
                    return "_MobilePhone";
                }
                var validation = GetValidation("Mobile");
                return validation != null && validation.Count > 0 ?
                        validation[0].Msg : "_MobilePhone";
            }
        }
        public string CompanyNameTip
        {
            get
            {
                if (!string.IsNullOrEmpty(CompanyName))
                {
                    return "_CompanyName";
                }
                var validation = GetValidation("CompanyName");
                return validation != null && validation.Count > 0 ?
                        validation[0].Msg : "_CompanyName";
            }
        }
        /// <summary>
        /// Raises CompanyNameTip after storing, so the tip switches to the fixed key as soon as the
        /// name is non-empty.
        /// </summary>
        public string CompanyName
        {
            get => this.companyname;
            set
            {
                base.Set<string>(ref this.companyname, value, "CompanyName");
                this.RaisePropertyChanged("CompanyNameTip");
            }
        }
        public string ShopName
        {
            get => this.shopname;
            set
            {
                base.Set<string>(ref this.shopname, value, "ShopName");
            }
        }
        public string ShopNameTip
        {
            get
            {
                if (!string.IsNullOrEmpty(ShopName))
                {
                    return "_ShopName";
                }
                var validation = GetValidation("ShopName");
                return validation != null && validation.Count > 0 ? validation[0].Msg : "_ShopName";
            }
        }
        public string ShopAddTip
        {
            get
            {
                if (!string.IsNullOrEmpty(ShopAdd))
                {
                    return "_ShopAdd";
                }

                var validation = GetValidation("ShopAdd");
                return validation != null && validation.Count() > 0 ? validation[0].Msg : "_ShopAdd";
            }
        }
        public string ShopAdd
        {
            get => this.shopadd;
            set
            {
                base.Set<string>(ref this.shopadd, value, "ShopAdd");

            }
        }
        public string LinkMan
        {
            get => this.linkman;
            set
            {
                base.Set<string>(ref this.linkman, value, "LinkMan");
                this.RaisePropertyChanged("LinkManTip");
            }
        }
        public string LinkManTip
        {
            get
            {
                if (!string.IsNullOrEmpty(this.LinkMan))
                {
                    return "_LinkMan";
                }
                var validation = GetValidation("LinkMan");
                return validation != null && validation.Count > 0 ?
                        validation[0].Msg : "_LinkMan";
            }
        }
        /// <summary>
        /// Same tip pattern written as one expression. When GetValidation has entries it is called
        /// twice, once for the count and once for the message.
        /// </summary>
        public string CaptchTip
        {
            get
            {
                return (!string.IsNullOrEmpty(Code)) ? "_CaptchTip" :
                    (GetValidation("Code")?.Count > 0 ? GetValidation("Code")[0].Msg : "_CaptchTip");
            }
        }
        public string PasswordTip
        {
            get
            {
                return (!string.IsNullOrEmpty(Password)) ? "_PasswordTip" :
                    (GetValidation("Password")?.Count > 0 ? GetValidation("Password")[0].Msg : "_PasswordTip");
            }
        }
        public string Password2Tip
        {
            get
            {
                return (!string.IsNullOrEmpty(Password2)) ? "_Password2Tip" :
                    (GetValidation("Password2")?.Count > 0 ? GetValidation("Password2")[0].Msg : "_Password2Tip");
            }
        }
        /// <summary>
        /// Gates resending the code. StartCountdown sets it false at the start and true when the
        /// countdown ends. OnMobileChange and OnEmailChange also set it false for an empty account,
        /// and true for a valid account of the current mode.
        /// </summary>
        public bool CanSend
        {
            get => this._canSend;
            set => Set(ref _canSend, value, "CanSend");
        }
        /// <summary>
        /// Remaining countdown shown as a number of seconds followed by "s", such as "60s".
        /// StartCountdown writes it once a second and empties it at the end.
        /// </summary>
        public string CaptchText
        {
            get => this._captchText;
            set => Set(ref _captchText, value, "CaptchText");
        }
        /// <summary>
        /// Raises MobileTip after storing. When the base passes this name to PropertyChangedEx,
        /// CanHighlightSendCode is raised too. The format is not checked here but in
        /// OnMobileChange.
        /// </summary>
        public string Mobile
        {
            get => this._mobile;
            set
            {
                Set(ref _mobile, value, "Mobile");
                RaisePropertyChanged("MobileTip");
                OnMobileChange();
            }
        }
        /// <summary>
        /// Raises MobileTip after storing, the same tip property that Mobile raises.
        /// </summary>
        public string Email
        {
            get => this._email;
            set
            {
                Set(ref _email, value, "Email");
                RaisePropertyChanged("MobileTip");
                OnEmailChange();
            }
        }

        public string Code
        {
            get => this._code;
            set
            {
                Set(ref _code, value, "Code");
                RaisePropertyChanged("CaptchTip");
            }
        }

        public string Password
        {
            get => this._password;
            set
            {
                Set(ref _password, value, "Password");
                RaisePropertyChanged("PasswordTip");
            }
        }

        public string Password2
        {
            get => this._password2;
            set
            {
                Set(ref _password2, value, "Password2");
                RaisePropertyChanged("Password2Tip");
            }
        }
        #endregion
        #region CouponCode
        public string CouponCode
        {
            get => _couponCode;
            set
            {
                Set(ref _couponCode, value, "CouponCode");
            }
        }
        /// <summary>
        /// The getter ignores _couponCodeTip and always computes the tip from CouponCode. Assigning
        /// it therefore only stores the value and raises CouponCodeTip, which makes bindings
        /// re-read the computed text. That happens only when the assigned value differs from the
        /// stored one.
        /// </summary>
        public string CouponCodeTip
        {
            get
            {
                return (!string.IsNullOrEmpty(CouponCode)) ? "_CouponCode" :
                    (GetValidation("CouponCode")?.Count > 0 ? GetValidation("CouponCode")[0].Msg : "_CouponCode");
            }
            set
            {
                Set(ref _couponCodeTip, value, "CouponCodeTip");
            }
        }
        public string CouponSecret
        {
            get => _couponSecret;
            set
            {
                Set(ref _couponSecret, value, "CouponSecret");
            }
        }
        /// <summary>
        /// Same arrangement as CouponCodeTip: the setter's effect on bindings is the change
        /// notification, and the getter computes from CouponSecret.
        /// </summary>
        public string CouponSecretTip
        {
            get
            {
                return (!string.IsNullOrEmpty(CouponSecret)) ? "_CouponSecret" :
                    (GetValidation("CouponSecret")?.Count > 0 ? GetValidation("CouponSecret")[0].Msg : "_CouponSecret");
            }
            set
            {
                Set(ref _couponSecretTip, value, "CouponSecretTip");
            }
        }

        /// <summary>
        /// Raises InviteTip after storing. OnRegist rejects an empty invite code.
        /// </summary>
        public string Invite
        {
            get => this._invite;
            set
            {
                base.Set<string>(ref this._invite, value, "Invite");
                this.RaisePropertyChanged("InviteTip");
            }
        }
        public string InviteTip
        {
            get
            {
                if (!string.IsNullOrEmpty(this.Invite))
                {
                    return "_InviteTip";
                }
                var validation = GetValidation("Invite");
                return validation != null && validation.Count > 0 ?
                        validation[0].Msg : "_InviteTip";
            }
        }
        public Visibility CouponSecretVis
        {
            get => this._couponSecretVis;
            set
            {
                Set(ref _couponSecretVis, value, "CouponSecretVis");
            }
        }
        public Visibility CouponVis
        {
            get => this._couponVis;
            set
            {
                Set(ref _couponVis, value, "CouponVis");
            }
        }
        #endregion
        #region 注册方式
        /// <summary>
        /// 区域
        /// </summary>
        public Visibility EmailAreaShow
        {
            get => this._emailAreaShow;
            set => Set(ref _emailAreaShow, value, "EmailAreaShow");
        }
        /// <summary>
        /// 区域
        /// </summary>
        public Visibility RegionShow
        {
            get => this._regionShow;
            set => Set(ref _regionShow, value, "RegionShow");
        }
        /// <summary>
        /// 授权码
        /// </summary>
        public Visibility InviteShow
        {
            get => this._inviteShow;
            set => Set(ref _inviteShow, value, "InviteShow");
        }
        #endregion
        #region 命令

        /// <summary>
        /// Each command is created on first read through ??= and cached in its private field, so
        /// the view always receives the same instance.
        /// </summary>
        public RelayCommand RegistCommand => this._registCommand ??= new RelayCommand(OnRegist);
        public RelayCommand CaptchCommand => this._captchCommand ??= new RelayCommand(OnCaptch);

        /// <summary>
        /// Both legal commands pass a fixed constant page address to OpenLegalPage.
        /// </summary>
        public RelayCommand OpenTermsCommand => this._openTermsCommand ??= new RelayCommand(() => OpenLegalPage(TermsOfServiceUrl));

        public RelayCommand OpenPrivacyPolicyCommand => this._openPrivacyPolicyCommand ??= new RelayCommand(() => OpenLegalPage(PrivacyPolicyUrl));

        private RelayCommand _registCommand;
        private RelayCommand _captchCommand;
        private RelayCommand _openTermsCommand;
        private RelayCommand _openPrivacyPolicyCommand;
        #endregion
        #region 选择项
        /// <summary>
        /// Runs OnCouponCmd, which needs both the coupon code and the secret before it makes any
        /// request.
        /// </summary>
        public RelayCommand CouponCodeCmd => _couponCodeCmd ??= new RelayCommand(OnCouponCmd);
        public ObservableCollection<Region> Regions
        {
            get => this._regions;
            set => Set(ref _regions, value, "Regions");
        }
        /// <summary>
        /// Setting a region starts the cascade. Its provinces are copied into Province and the
        /// first entry is selected. That setter fills City and selects its first entry, which in
        /// turn fills County and selects its first. For example, if the first province has cities X
        /// and Y, and X has counties P and Q, the picker ends at that province, X and P. A null
        /// region clears Province only, and an empty provinces list leaves SelectedProvince as it
        /// was.
        /// </summary>
        public Region SelectedRegion
        {
            get => _selectedRegion;
            set
            {
                Set(ref _selectedRegion, value, "SelectedRegion");
                if (null != value)
                {
                    // Building a new ObservableCollection replaces the list the view binds to. The
                    // collection constructor throws ArgumentNullException if provinces is null.
                    Province = new ObservableCollection<City>(LoginBll.Instance.GetCity(value.Code) ?? new List<City>());
                    if (Province.Count >= 1)
                    {

                        SelectedProvince = Province.First();
                    }
                }
                else
                {
                    Province = null;
                }
            }
        }
        public ObservableCollection<City> Province
        {
            get
            {
                return this.province;
            }
            set
            {
                Set(ref province, value, "Province");
            }
        }
        public ObservableCollection<City> City
        {
            get
            {
                return this.city;
            }
            set => Set(ref city, value, "City");
        }
        public ObservableCollection<City> County
        {
            get
            {
                return this.county;
            }
            set => Set(ref county, value, "County");
        }
        /// <summary>
        /// OnSelectedProvince runs on every assignment, including null, because the call is not
        /// tied to Set's change check.
        /// </summary>
        public City SelectedProvince
        {
            get
            {
                return this.selectedprovince;
            }
            set
            {
                Set(ref selectedprovince, value, "SelectedProvince");
                this.OnSelectedProvince();
            }
        }
        /// <summary>
        /// Like SelectedProvince, every assignment runs OnSelectedCity, which rebuilds County and
        /// picks its first entry.
        /// </summary>
        public City SelectedCity
        {
            get
            {
                return this.selectedcity;
            }
            set
            {
                Set(ref selectedcity, value, "SelectedCity");
                this.OnSelectedCity();
            }
        }
        /// <summary>
        /// Last level of the cascade; it only stores the value. OnRegist refuses to submit while it
        /// is null.
        /// </summary>
        public City SelectedCounty
        {
            get
            {
                return this.selectedcounty;
            }
            set => Set(ref selectedcounty, value, "SelectedCounty");
        }
        #endregion
        #region 控制按钮
        public bool HasRegist
        {
            get => this.hasregist;
            set
            {
                Set(ref hasregist, value, "HasRegist");
            }
        }
        /// <summary>
        /// ViewLoaded sets this to true.
        /// </summary>
        public bool CanRegist
        {
            get => this.canregist;
            set
            {
                Set(ref canregist, value, "CanRegist");
            }
        }

        /// <summary>
        /// True when either account field holds a non-whitespace character, whatever the mode. For
        /// example, Mobile "  " with Email empty gives false. It has no backing field and is
        /// refreshed only through PropertyChangedEx.
        /// </summary>
        public bool CanHighlightSendCode
        {
            get
            {
                return !string.IsNullOrWhiteSpace(Mobile) || !string.IsNullOrWhiteSpace(Email);
            }
        }

        /// <summary>
        /// OnRegist stops with a tip while this is false.
        /// </summary>
        public bool AcceptTermsAndPrivacyPolicy
        {
            get => _acceptTermsAndPrivacyPolicy;
            set => Set(ref _acceptTermsAndPrivacyPolicy, value, "AcceptTermsAndPrivacyPolicy");
        }

        public bool MarketingOptIn
        {
            get => _marketingOptIn;
            set => Set(ref _marketingOptIn, value, "MarketingOptIn");
        }

        /// <summary>
        /// Error flags the view binds to. PulseValidationErrors sets them, and
        /// ClearValidationErrors resets them shortly afterwards, so each stays true only briefly.
        /// OnRegist maps LinkMan to LinkManHasError and the region fields to RegionHasError, and
        /// OnCouponCmd pulses CodeHasError.
        /// </summary>
        public bool EmailHasError
        {
            get => _emailHasError;
            set => Set(ref _emailHasError, value, "EmailHasError");
        }

        public bool CodeHasError
        {
            get => _codeHasError;
            set => Set(ref _codeHasError, value, "CodeHasError");
        }

        public bool PasswordHasError
        {
            get => _passwordHasError;
            set => Set(ref _passwordHasError, value, "PasswordHasError");
        }

        public bool CompanyNameHasError
        {
            get => _companyNameHasError;
            set => Set(ref _companyNameHasError, value, "CompanyNameHasError");
        }

        public bool LinkManHasError
        {
            get => _linkManHasError;
            set => Set(ref _linkManHasError, value, "LinkManHasError");
        }

        public bool RegionHasError
        {
            get => _regionHasError;
            set => Set(ref _regionHasError, value, "RegionHasError");
        }

        public bool ShopAddHasError
        {
            get => _shopAddHasError;
            set => Set(ref _shopAddHasError, value, "ShopAddHasError");
        }

        public bool TermsHasError
        {
            get => _termsHasError;
            set => Set(ref _termsHasError, value, "TermsHasError");
        }

        public bool InviteHasError
        {
            get => _inviteHasError;
            set => Set(ref _inviteHasError, value, "InviteHasError");
        }
        #endregion
        private const double _countdownSecond = 60d;
        private const string TermsOfServiceUrl = "https://vendor.example/legal/terms-of-service";
        private const string PrivacyPolicyUrl = "https://vendor.example/legal/privacy-policy";
        private bool _isMobileReg;
        private bool _mobileShow;
        private bool _isEmailReg;
        private bool _emailShow;
        private bool _canSend;
        private string _captchText;
        /// <summary>
        /// Text fields start as empty strings, so the Tip getters and the IsNullOrEmpty checks
        /// treat them as empty before any input.
        /// </summary>
        private string _mobile = string.Empty;
        private string _email = string.Empty;
        private string _code = string.Empty;
        private string _password = string.Empty;
        private string _password2 = string.Empty;
        private string companyname = string.Empty;
        private string shopname = string.Empty;
        private string shopadd = string.Empty;
        private string linkman = string.Empty;
        private string _couponCode = string.Empty;
        private string _couponCodeTip = string.Empty;
        private string _couponSecret = string.Empty;
        private string _couponSecretTip = string.Empty;
        private string _invite = string.Empty;
        private Visibility _couponSecretVis = Visibility.Collapsed;
        private Visibility _couponVis = Visibility.Visible;
        /// <summary>
        /// Defaults: the email area and coupon entry start visible, while the region, invite and
        /// coupon-secret areas start collapsed.
        /// </summary>
        private Visibility _emailAreaShow = Visibility.Visible;
        private Visibility _regionShow = Visibility.Collapsed;
        private Visibility _inviteShow = Visibility.Collapsed;
        private RelayCommand _couponCodeCmd;
        private ObservableCollection<Region> _regions;
        private Region _selectedRegion;
        private ObservableCollection<City> province;
        private ObservableCollection<City> city;
        private ObservableCollection<City> county;
        private City selectedprovince;
        private City selectedcity;
        private City selectedcounty;
        private bool hasregist;
        private bool canregist;
        private bool _acceptTermsAndPrivacyPolicy;
        private bool _marketingOptIn;
        private bool _emailHasError;
        private bool _codeHasError;
        private bool _passwordHasError;
        private bool _companyNameHasError;
        private bool _linkManHasError;
        private bool _regionHasError;
        private bool _shopAddHasError;
        private bool _termsHasError;
        private bool _inviteHasError;
        /// <summary>
        /// Assigns through the property rather than the field, so EmailAreaShow is updated and the
        /// change is announced.
        /// </summary>
        public RegistViewModel()
        {
            IsMobileReg = true;
        }

        /// <summary>
        /// Extends the base hook. A change to Mobile or Email also raises the computed
        /// CanHighlightSendCode, which has no setter of its own to notify.
        /// </summary>
        protected override void PropertyChangedEx(string propertyName)
        {
            base.PropertyChangedEx(propertyName);
            if (string.Equals(propertyName, "Mobile", StringComparison.Ordinal) ||
                string.Equals(propertyName, "Email", StringComparison.Ordinal))
            {
                RaisePropertyChanged("CanHighlightSendCode");
            }
        }
        /// <summary>
        /// Runs when the view appears. It hides the navigation bar (the callback in ToMain shows it
        /// again), sets the close behaviour, title and view type, resets the send button, loads the
        /// regions and adds the mode-aware account rules.
        /// </summary>
        public override void ViewLoaded()
        {
            NavBarShow = false;
            base.ViewLoaded();
            this.InitCloseable();
            this.InitTitle();
            this.InitViewType();
            // A zero-second countdown: the loop body never runs, so the background task sets
            // CanSend to true and empties CaptchText straight away.
            this.StartCountdown(0.0);
            this.CanRegist = true;
            // The tenant's switches (1 off, 2 on; region 2 required, 3 optional) and terms version.
            tenant = TenantBll.Instance.GetInfo() ?? new TenantInfo();
            TermsVersion = tenant.LegalTermsVersion;
            this.RegionShow = tenant.Region == 2 || tenant.Region == 3 ? Visibility.Visible : Visibility.Collapsed;
            this.InviteShow = tenant.Invite == 2 ? Visibility.Visible : Visibility.Collapsed;
            this.CouponVis = tenant.Coupon == 2 ? Visibility.Visible : Visibility.Collapsed;
            // Regions are cached in Session once LoginBll gives them, so it is asked only until
            // then. Later loads reuse the same collection instance.
            if (Session.GetRegion() == null)
            {
                var regions = LoginBll.Instance.GetRegions();
                Regions = new ObservableCollection<Region>(regions ?? new List<Region>());
                if (regions != null)
                    Session.SetRegion(Regions);
            }
            else
            {
                Regions = Session.GetRegion();
            }
            foreach (var item in Regions)
            {
                LW.WriteLog($"item:{item.Name}");
            }
            
            // The account rules depend on the mode. In email mode both Mobile rules pass, and in
            // mobile mode both Email rules pass, so only the active account field can fail. Each
            // list pairs an emptiness check with a FrameHelper format check.
            base.ValidationRules["Mobile"] = new List<ValidationRule>
            {
                new ValidationRule { Msg = string.Empty, Rule = () => !this.IsMobileReg || !string.IsNullOrEmpty(this.Mobile) },
                new ValidationRule { Msg = string.Empty, Rule = delegate { return !this.IsMobileReg || FrameHelper.IsMobile(this.Mobile); } }
            };
            base.ValidationRules["Email"] = new List<ValidationRule>
            {
                new ValidationRule { Msg = string.Empty, Rule = () => this.IsMobileReg || !string.IsNullOrEmpty(this.Email) }, 
                new ValidationRule { Msg = string.Empty, Rule = delegate { return this.IsMobileReg || FrameHelper.IsEmail(this.Email); } }
            };
            // Runs both change handlers on the current values. This clears the error flags and
            // sets CanSend to false for an empty account field.
            this.OnMobileChange();
            this.OnEmailChange();
        }
        
        /// <summary>
        /// Resolves IFrameService and switches to the "Main" view. The callback restores
        /// NavBarShow, which ViewLoaded set to false. Nothing happens when the lookup yields null.
        /// </summary>
        private void ToMain()
        {
            object obj = ServiceLocator.Current.GetInstance(typeof(IFrameService));
            if (obj != null)
            {
                (obj as IFrameService).SwitchView("Main", (s) => { NavBarShow = true; }, null);
            }
        }

        /// <summary>
        /// The sign-in window opened: the code and passwords are empty.
        /// </summary>
        public void LoadInit()
        {
            Code = Password = Password2 = string.Empty;
        }

        /// <summary>What is typed in the mobile / e-mail field (carried over when switching form).</summary>
        public string MobileText => Mobile;
        public string EmailText => Email;

        /// <summary>Legal terms version the tenant shows (sent with the consent).</summary>
        public string TermsVersion { get; set; }
        private TenantInfo tenant = new TenantInfo();

        public RelayCommand ToEmailRegCmd => _toEmailRegCmd ??= new RelayCommand(() => Messenger.Default.Send(new ToEmailRegCmdEvent()));
        public RelayCommand ToMobileRegCmd => _toMobileRegCmd ??= new RelayCommand(() => Messenger.Default.Send(new ToMoblieRegCmdEvent()));
        private RelayCommand _toEmailRegCmd;
        private RelayCommand _toMobileRegCmd;

        /// <summary>The registration panel by mobile, with the given account filled in.</summary>
        public object RegistMobile(string userName)
        {
            IsMobileReg = true;
            IsEmailReg = false;
            ViewLoaded();
            MobileLoad(userName);
            return new RegistView();
        }

        /// <summary>The registration panel by e-mail.</summary>
        public object RegistEmail(string userName)
        {
            IsMobileReg = false;
            IsEmailReg = true;
            ViewLoaded();
            EmailLoad(userName);
            return new RegistEmail { DataContext = this };
        }

        /// <summary>
        /// Logs in with the new account on the login panel.
        /// </summary>
        private void LoginWith(string userName, string password)
        {
            var vm = SimpleIoc.Default.GetInstance<LoginViewModel>();
            vm.UserName = userName;
            vm.Password = password;
            vm.LoginCommand.Execute(null);
        }

        /// <summary>
        /// Lets another screen prefill the account. It stores the value and runs the same format
        /// check as a manual change. EmailLoad does the same for Email.
        /// </summary>
        public void MobileLoad(string userName)
        {
            this.Mobile = userName;
            this.OnMobileChange();
        }

        public void EmailLoad(string userName)
        {
            this.Email = userName;
            this.OnEmailChange();
        }
        /// <summary>
        /// Fills County from the selected city's children and selects the first one. A null city
        /// sets County to null. The error flags are cleared because the region changed.
        /// </summary>
        private void OnSelectedCity()
        {
            if (this.SelectedCity != null)
            {
                this.County = new ObservableCollection<City>(LoginBll.Instance.GetCounty(this.SelectedCity.Code) ?? new List<City>());
                if (this.County.Count >= 1)
                {
                    this.SelectedCounty = this.County.FirstOrDefault();
                }
            }
            else
            {
                this.County = null;
            }
            this.ClearValidationErrors();
        }

        /// <summary>
        /// Same step one level up: fills City from the province's children and selects the first.
        /// That assignment runs OnSelectedCity and so finishes the cascade down to the county.
        /// </summary>
        private void OnSelectedProvince()
        {
            if (this.SelectedProvince != null)
            {
                this.City = new ObservableCollection<City>(LoginBll.Instance.GetCity(this.SelectedProvince.Code) ?? new List<City>());
                if (this.City.Count >= 1)
                {
                    this.SelectedCity = this.City.FirstOrDefault();
                }
            }
            else
            {
                this.City = null;
            }
            this.ClearValidationErrors();
        }
        /// <summary>
        /// A non-empty number that FrameHelper rejects shows a tip (the first Mobile validation
        /// message, or a fixed fallback) and leaves CanSend alone. A valid number in mobile mode
        /// sets CanSend to true (the code can be sent); an empty value sets it to false. The error flags are cleared in every
        /// case.
        /// </summary>
        private void OnMobileChange()
        {
            if (!string.IsNullOrEmpty(Mobile))
            {
                if (!FrameHelper.IsMobile(Mobile))
                {
                    TopTip.ShowTips(GetValidation("Mobile")?.Count > 0 ? GetValidation("Mobile")[0].Msg : "手机号格式不正确");
                }
                else
                {
                    if (this.IsMobileMode())
                    {
                        this.CanSend = true;
                    }
                }
            }
            else
            {
                this.CanSend = false;
            }
            this.ClearValidationErrors();
        }

        /// <summary>
        /// Same steps as OnMobileChange, applied to Email with FrameHelper.IsEmail: a valid
        /// address in email mode sets CanSend to true.
        /// </summary>
        private void OnEmailChange()
        {
            if (!string.IsNullOrEmpty(Email))
            {
                if (!FrameHelper.IsEmail(Email))
                {
                    TopTip.ShowTips(GetValidation("Email")?.Count > 0 ? GetValidation("Email")[0].Msg : "邮箱格式不正确");
                }
                else
                {
                    if (this.IsEmailMode())
                    {
                        this.CanSend = true;
                    }
                }
            }
            else
            {
                this.CanSend = false;
            }
            this.ClearValidationErrors();
        }
        /// <summary>
        /// Requests a verification code for the active account. Mobile mode needs a non-empty
        /// number that FrameHelper.IsMobile accepts, and email mode the same with IsEmail. A failed
        /// check shows a tip and returns before any request. The proxy returns its result directly,
        /// so the handler waits for it.
        /// </summary>
        private void OnCaptch()
        {
            if (this.IsMobileReg)
            {
                if (string.IsNullOrEmpty(Mobile))
                {
                    TopTip.ShowTips(GetValidation("Mobile")?.Count > 0 ? GetValidation("Mobile")[0].Msg : "_InputMobilePhone");
                    return;
                }
                if (!FrameHelper.IsMobile(Mobile))
                {
                    TopTip.ShowTips(GetValidation("Mobile")?.Count > 0 ? GetValidation("Mobile")[0].Msg : "_MobilePhoneFormat");
                    return;
                }

                if (LoginBll.Instance.CheckMobileHasRegist(this.Mobile))
                {
                    TopTip.ShowTips("_MobileRegisted");
                    return;
                }
                var apiResult = LoginBll.Instance.GetCaptcha(new CaptchaInput { Category = EnumCaptchaCategory.Mobile, To = this.Mobile });
                if (!string.IsNullOrEmpty(apiResult))
                {
                    // Only a successful result starts the 60-second countdown that blocks
                    // resending. A null or failed result leaves CanSend and CaptchText unchanged
                    // and shows nothing.
                    this.StartCountdown(60.0);
                    return;
                }
            }
            else
            {
                if (string.IsNullOrEmpty(Email))
                {
                    TopTip.ShowTips(GetValidation("Email")?.Count > 0 ? GetValidation("Email")[0].Msg : "_InputEmail");
                    return;
                }
                if (!FrameHelper.IsEmail(Email))
                {
                    TopTip.ShowTips(GetValidation("Email")?.Count > 0 ? GetValidation("Email")[0].Msg : "_EmailFormat");
                    return;
                }
                // Sends the code to the address. Unlike the mobile branch,
                // a successful send also shows a confirmation tip.
                if (LoginBll.Instance.CheckEmailHasRegist(Email))
                {
                    TopTip.ShowTips("_EmailRegisted");
                    return;
                }
                var apiResult = LoginBll.Instance.GetCaptchaEmail(new CaptchaInput { Category = EnumCaptchaCategory.Email, To = Email });
                if (!string.IsNullOrEmpty(apiResult))
                {
                    this.StartCountdown(60.0);
                    TopTip.ShowTips("发送成功");
                    return;
                }
            }
        }

        /// <summary>
        /// Shell execution hands the address to the system's default handler instead of starting it
        /// as a program file.
        /// </summary>
        private static void OpenLegalPage(string url)
        {
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo
            {
                FileName = url,
                UseShellExecute = true
            });
        }

        /// <summary>
        /// Resets all nine error flags. It runs after every account or region change and at the end
        /// of each pulse.
        /// </summary>
        private void ClearValidationErrors()
        {
            EmailHasError = false;
            CodeHasError = false;
            PasswordHasError = false;
            CompanyNameHasError = false;
            LinkManHasError = false;
            RegionHasError = false;
            ShopAddHasError = false;
            TermsHasError = false;
            InviteHasError = false;
        }

        /// <summary>
        /// Sets flags through the given action, then clears them later, so the bound views see each
        /// flag turn true and then false again. Without a running Application dispatcher the flags
        /// are cleared immediately.
        /// </summary>
        private void PulseValidationErrors(Action setErrors)
        {
            setErrors();
            var dispatcher = System.Windows.Application.Current?.Dispatcher;
            if (dispatcher == null)
            {
                ClearValidationErrors();
                return;
            }

            // The nested BeginInvoke queues the clear behind a second dispatcher turn. The flags
            // therefore stay set while the work queued in between runs, and the reset comes after
            // that.
            dispatcher.BeginInvoke(new Action(() => dispatcher.BeginInvoke(new Action(ClearValidationErrors))));
        }

        /// <summary>
        /// Checks a coupon. An empty code or secret sets the matching tip from its validation
        /// message or fallback key, and any empty field pulses CodeHasError and stops before the
        /// request.
        /// </summary>
        private void OnCouponCmd()
        {
            if (string.IsNullOrEmpty(CouponCode))
            {
                CouponCodeTip = GetValidation("CouponCode")?.Count > 0 ? GetValidation("CouponCode")[0].Msg : "_CouponCode";
            }

            if (string.IsNullOrEmpty(CouponSecret))
            {
                CouponSecretTip = GetValidation("CouponSecret")?.Count > 0 ? GetValidation("CouponSecret")[0].Msg : "_CouponSecret";
            }
            // Runs after both tips are set, so when both fields are empty both tips are updated
            // before returning.
            if (string.IsNullOrEmpty(CouponCode) || string.IsNullOrEmpty(CouponSecret))
            {
                PulseValidationErrors(() => CodeHasError = true);
                return;
            }
            // 验证优惠码和密钥
            var apiResult = BusinessBll.Check(CouponCode);
            // A null result writes a line through LW and returns without a tip.
            if (apiResult == null)
            {
                LW.WriteLog($"{DateTime.Now} required {apiResult}");
                return;
            }
            // Only success shows the server's message; a result with Success false shows nothing
            // here.
            if (apiResult.Success)
            {
                TopTip.ShowTips(apiResult.Msg);
            }
        }

        /// <summary>
        /// Checks every field up front so that all failing fields are flagged together. It then
        /// shows one tip for the first failure in this order: account, code, password, company,
        /// LinkMan, address, terms, region, invite. After that it checks that the passwords match
        /// and that each region level is set; region and invite only where the tenant requires them.
        /// ShopName is not checked before sending.
        /// </summary>
        private void OnRegist()
        {
            bool accountInvalid = IsMobileReg
                ? string.IsNullOrEmpty(Mobile) || !FrameHelper.IsMobile(Mobile)
                : string.IsNullOrEmpty(Email) || !FrameHelper.IsEmail(Email);
            bool codeInvalid = string.IsNullOrEmpty(Code);
            bool passwordInvalid = string.IsNullOrEmpty(Password) || string.IsNullOrEmpty(Password2);
            bool companyInvalid = string.IsNullOrEmpty(CompanyName);
            bool phoneInvalid = string.IsNullOrEmpty(LinkMan);
            bool addressInvalid = string.IsNullOrEmpty(ShopAdd);
            bool regionInvalid = tenant.Region == 2 && SelectedCounty == null;
            bool areaInvalid = tenant.Region == 2 && SelectedRegion == null;
            bool inviteInvalid = tenant.Invite == 2 && string.IsNullOrEmpty(Invite);
            bool termsInvalid = !AcceptTermsAndPrivacyPolicy;

            // Pulses all flags from one lambda, so fields that pass are written as false and
            // fields that fail light up at the same time.
            PulseValidationErrors(() =>
            {
                EmailHasError = accountInvalid;
                CodeHasError = codeInvalid;
                PasswordHasError = passwordInvalid;
                CompanyNameHasError = companyInvalid;
                LinkManHasError = phoneInvalid;
                ShopAddHasError = addressInvalid;
                RegionHasError = regionInvalid || areaInvalid;
                InviteHasError = inviteInvalid;
                TermsHasError = termsInvalid;
            });

            // In mobile mode this always shows the fixed key. In email mode it prefers the first
            // Email validation message.
            if (accountInvalid)
            {
                string tip = IsMobileReg
                    ? "_InputMobilePhone"
                    : (GetValidation("Email")?.Count > 0 ? GetValidation("Email")[0].Msg : "_InputEmail");
                TopTip.ShowTips(tip);
                return;
            }
            if (codeInvalid)
            {
                string tip = GetValidation("Code")?.Count > 0
                    ? GetValidation("Code")[0].Msg
                    : "_InputCode";
                TopTip.ShowTips(tip);
                return;
            }
            if (passwordInvalid)
            {
                // When both passwords are empty the Password message wins; the Password2 message
                // is used only when Password is filled and Password2 is empty.
                string tip = string.IsNullOrEmpty(Password)
                    ? (GetValidation("Password")?.Count > 0 ? GetValidation("Password")[0].Msg : "_InputNewPassword")
                    : (GetValidation("Password2")?.Count > 0 ? GetValidation("Password2")[0].Msg : "_InputPasswordAgain");
                TopTip.ShowTips(tip);
                return;
            }
            if (companyInvalid)
            {
                string tip = GetValidation("CompanyName")?.Count > 0
                    ? GetValidation("CompanyName")[0].Msg
                    : "_CompanyName";
                TopTip.ShowTips(tip);
                return;
            }
            if (phoneInvalid)
            {
                string tip = GetValidation("LinkMan")?.Count > 0
                    ? GetValidation("LinkMan")[0].Msg
                    : "_LinkMan";
                TopTip.ShowTips(tip);
                return;
            }
            if (addressInvalid)
            {
                string tip = GetValidation("ShopAdd")?.Count > 0
                    ? GetValidation("ShopAdd")[0].Msg
                    : "_ShopAdd";
                TopTip.ShowTips(tip);
                return;
            }
            if (termsInvalid)
            {
                string tip = GetValidation("TermsAndPrivacyPolicy")?.Count > 0
                    ? GetValidation("TermsAndPrivacyPolicy")[0].Msg
                    : FrameLanguage.GetLanguage("_AcceptTermsAndPrivacyPolicy");
                TopTip.ShowTips(tip);
                return;
            }
            if (regionInvalid || areaInvalid)
            {
                string tip = GetValidation("Area")?.Count > 0
                    ? GetValidation("Area")[0].Msg
                    : "_Region";
                TopTip.ShowTips(tip);
                return;
            }
            if (inviteInvalid)
            {
                string tip = GetValidation("Invite")?.Count > 0
                    ? GetValidation("Invite")[0].Msg
                    : "_Invite";
                TopTip.ShowTips(tip);
                return;
            }

            // Compared only after both passwords are known to be non-empty. A mismatch shows its
            // own tip and pulses just PasswordHasError.
            if (Password != Password2)
            {
                TopTip.ShowTips(FrameLanguage.GetLanguage("_PasswordError"));
                PulseValidationErrors(() => PasswordHasError = true);
                return;
            }

            // Each region level has its own tip and pulses only RegionHasError.
            if (tenant.Region == 2 && SelectedProvince == null)
            {
                TopTip.ShowTips(FrameLanguage.GetLanguage("_InputProvince"));
                PulseValidationErrors(() => RegionHasError = true);
                return;
            }
            if (tenant.Region == 2 && SelectedCity == null)
            {
                TopTip.ShowTips(FrameLanguage.GetLanguage("_InputCity"));
                PulseValidationErrors(() => RegionHasError = true);
                return;
            }
            if (tenant.Region == 2 && SelectedCounty == null)
            {
                TopTip.ShowTips(FrameLanguage.GetLanguage("_InputCounty"));
                PulseValidationErrors(() => RegionHasError = true);
                return;
            }

            // Joins the names from province down with "|". For example, province "A", city "B" and
            // county "C" give "A|B|C".
            string city = SelectedProvince == null ? null : $"{SelectedProvince.Name}|{SelectedCity?.Name}";
            if (SelectedCounty != null)
            {
                city = $"{city}|{SelectedCounty.Name}";
            }
            LW.WriteLog($"");
            // The account is Mobile in mobile mode and Email otherwise. ShopName and the
            // coupon fields are sent as entered, so empty coupon fields go out as empty strings.
            // The consent choices go out with the time they were given.
            bool registered = LoginBll.Instance.AccountRegist(new RegistInput
            {
                Region = city, AreaCode = SelectedCounty?.Code,
                CustomerName = CompanyName, ShopName = ShopName,
                Code = Code, Invite = Invite,
                Mobile = IsMobileReg ? Mobile : null, Email = IsMobileReg ? null : Email, Password = Password,
                Address = shopadd, Linkman = LinkMan,
                CouponCode = CouponCode, CouponSecret = CouponSecret,
                TermsAccepted = AcceptTermsAndPrivacyPolicy, TermsAcceptedAt = DateTime.Now, TermsVersion = TermsVersion,
                MarketingOptIn = MarketingOptIn, MarketingOptInAt = MarketingOptIn ? DateTime.Now : (DateTime?)null
            });
            // On success the current culture is re-applied through IChangeCultureServer when that
            // lookup yields an instance, then the new account logs in (the login switches to Main,
            // after the device check). A failed result keeps the form open and shows no tip here.
            if (registered)
            {
                object instance = ServiceLocator.Current.GetInstance(typeof(IChangeCultureServer));
                if (instance != null)
                {
                    ((IChangeCultureServer)instance).ChangeCulture(CultureInfo.CurrentCulture);
                }
                TestChange.RaiseTestEvent();
                this.LoginWith(IsMobileReg ? Mobile : Email, Password);
            }
        }

        /// <summary>
        /// Adds the field-keyed rules that GetValidation reads and that the Tip getters and
        /// OnRegist draw their messages from. Each rule passes while its lambda returns true.
        /// </summary>
        public override void SetValidtionRule()
        {
            // IsMobileMode and IsEmailMode always return opposite values, so exactly one of these
            // two Account rules returns false in either mode.
            base.ValidationRules.Add("Account", new List<ValidationRule>
            {
                new ValidationRule{ Msg = "_InputMobilePhone", Rule = new Func<bool>(this.IsMobileMode)},
                new ValidationRule{ Msg = "_InputEmail", Rule = new Func<bool>(this.IsEmailMode)}
            });
            base.ValidationRules.Add("Code", new List<ValidationRule>
            {
                new ValidationRule{ Msg = "_InputCode", Rule = () => !string.IsNullOrEmpty(this.Code)}
            });
            base.ValidationRules.Add("Password", new List<ValidationRule>
            {
                new ValidationRule{ Msg = "_InputNewPassword", Rule = () => !string.IsNullOrEmpty(this.Password)},
                new ValidationRule{ Msg = "_InputPasswordAgain", Rule = () => !string.IsNullOrEmpty(this.Password2)},
                new ValidationRule{ Msg = "_PasswordError", Rule = () => string.IsNullOrEmpty(this.Password) || string.IsNullOrEmpty(this.Password2) || this.Password == this.Password2}
            });
            base.ValidationRules.Add("CouponCode", new List<ValidationRule>
            {
                new ValidationRule{ Msg = "_CouponCode", Rule = () => !string.IsNullOrEmpty(this.CouponCode)}
            });
            base.ValidationRules.Add("CouponSecret", new List<ValidationRule>
            {
                new ValidationRule{ Msg = "_CouponSecret", Rule = () => !string.IsNullOrEmpty(this.CouponSecret)}
            });
            base.ValidationRules.Add("CompanyName", new List<ValidationRule>
            {
                new ValidationRule { Msg = "_CompanyName", Rule = () => !string.IsNullOrEmpty(this.CompanyName)}
            });
            base.ValidationRules.Add("ShopName", new List<ValidationRule>
            {
                new ValidationRule { Msg = "_ShopName", Rule = () => !string.IsNullOrEmpty(this.ShopName)}
            });
            base.ValidationRules.Add("ShopAdd", new List<ValidationRule>
            {
                new ValidationRule { Msg = "_ShopAdd", Rule = () => !string.IsNullOrEmpty(this.ShopAdd)}
            });
            base.ValidationRules.Add("LinkMan", new List<ValidationRule>
            {
                new ValidationRule { Msg = "_LinkMan", Rule = () => this.IsMobileReg ? !string.IsNullOrEmpty(this.LinkMan) : !string.IsNullOrEmpty(this.LinkMan)}
            });
            // Passes only when all three levels of the cascade are selected.
            base.ValidationRules.Add("Area", new List<ValidationRule>
            {
                new ValidationRule { Msg = "_Region", Rule = delegate { return this.SelectedProvince != null && this.SelectedCity != null && this.SelectedCounty != null; } },
            });
            base.ValidationRules.Add("Invite", new List<ValidationRule>
            {
                new ValidationRule { Msg = "_Invite", Rule = delegate { return !string.IsNullOrEmpty(this.Invite); } }
            });
            base.ValidationRules.Add("TermsAndPrivacyPolicy", new List<ValidationRule>
            {
                new ValidationRule { Msg = "_AcceptTermsAndPrivacyPolicy", Rule = delegate { return this.AcceptTermsAndPrivacyPolicy; } }
            });
        }
        private void InitCloseable()
        {
            this.CanCloseView = true;
        }
        private void InitTitle()
        {
            this.Title = "_RegistTitle";
            this.ShowSmartServiceBtn = false;
        }

        /// <summary>
        /// Sets ViewType to a fixed value and points CloseAction at ToMain, so closing the view
        /// returns to the Main view.
        /// </summary>
        private void InitViewType()
        {
            this.ViewType = "全屏";
            this.CloseAction = delegate(object s)
            {
                this.ToMain();
            };
        }
        /// <summary>
        /// Sets CanSend to false on the calling thread, then counts down on a thread-pool task. For
        /// p = 60 the text runs "60s", "59s" … "1s" at one-second intervals, after which CanSend
        /// becomes true and the text empties. For p ≤ 0 the loop is skipped.
        /// </summary>
        private void StartCountdown(double p)
        {
            this.CanSend = false;
            Task.Run(() =>
            {
                // p is the captured parameter and is decremented in place. A fractional start such
                // as 0.5 shows "0.5s" once and then ends.
                while (p > 0)
                {
                    this.CaptchText = $"{p}s";
                    Thread.Sleep(1000);
                    p--;
                }
                this.CanSend = true;
                this.CaptchText = string.Empty;
            });
        }
        /// <summary>
        /// These return complementary values and serve as the Func&lt;bool&gt; rules for the
        /// Account key.
        /// </summary>
        private bool IsMobileMode()
        {
            return this.IsMobileReg;
        }

        private bool IsEmailMode()
        {
            return !this.IsMobileReg;
        }
    }
}
