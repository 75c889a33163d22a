using Core.Event.ToAccount;
using Core.Extensions;
using Frame.Service;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.ComponentModel;
using System.Net.Http;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using UILangRD;

namespace Frame.Area.Account.ViewModels
{
    /// <summary>
    /// 账号登录视图MV
    /// </summary>
    public class AccountViewModel : Common.UIFrame.View.ViewModelDefault
    {
        /// <summary>
        /// 版权信息
        /// </summary>
        private string _copyright;

        /// <summary>
        /// 背景板画刷
        /// </summary>
        private Brush _backgroundBrush;

        /// <summary>
        /// 登录右侧背景板
        /// </summary>
        public BitmapImage loginbg;

        /// <summary>
        /// 登录左侧背景板
        /// </summary>
        public BitmapImage leftbg;

        /// <summary>
        /// 是否展示注册页面
        /// </summary>
        private bool hasregist;

        /// <summary>
        /// 是否展示忘记密码
        /// </summary>
        private bool hasforget;

        /// <summary>
        /// 登录界面的MV
        /// </summary>
        private LoginViewModel loginviewmodel;

        /// <summary>
        /// 忘记密码界面视图的MV
        /// </summary>
        private ForgetViewModel forgetviewmodel;

        /// <summary>
        /// 注册界面视图的MV
        /// </summary>
        private RegistViewModel registviewmodel;

        /// <summary>
        /// 展示的视图信息
        /// </summary>
        private object _viewInfo;

        /// <summary>
        /// 注册命令
        /// </summary>
        private ICommand registcommand;

        /// <summary>
        /// 注册手机
        /// </summary>
        private ICommand _toMobileReg;

        /// <summary>
        /// 注册邮箱
        /// </summary>
        private ICommand _toEmailReg;

        /// <summary>
        /// 忘记密码跳转命令
        /// </summary>
        private ICommand forgetpasswordcmd;

        /// <summary>
        /// 忘记密码手机
        /// </summary>
        private ICommand _toMobileForget;

        /// <summary>
        /// 忘记密码邮箱
        /// </summary>
        private ICommand _toEmailForget;

        /// <summary>
        /// 返回上一页命令
        /// </summary>
        private ICommand backpagecmd;

        /// <summary>
        /// The children must be fetched before the commands and PropertyChanged subscriptions
        /// below, because those read and subscribe through LoginViewModel, ForgetViewModel and
        /// RegistViewModel, and subscribing on a null child would throw.
        /// </summary>
        public AccountViewModel()
        {
            loginviewmodel = SimpleIoc.Default.GetInstance<LoginViewModel>();
            forgetviewmodel = SimpleIoc.Default.GetInstance<ForgetViewModel>();
            registviewmodel = SimpleIoc.Default.GetInstance<RegistViewModel>();
            // Each command reads LoginViewModel.UserName when it runs rather than when it is
            // built, so the name typed at click time is the one passed on.
            registcommand = new RelayCommand(() =>
            {
                RegistShow(LoginViewModel.UserName);
            });
            _toMobileReg = new RelayCommand(() => RegistMobileShow(LoginViewModel.UserName));
            _toEmailReg = new RelayCommand(() => RegistEmailShow(LoginViewModel.UserName));
            forgetpasswordcmd = new RelayCommand(() =>
            {
                ForgetShow(LoginViewModel.UserName);
            });
            _toMobileForget = new RelayCommand(() => ForgetMobileShow(LoginViewModel.UserName));
            _toEmailForget = new RelayCommand(() => ForgetEmailShow(LoginViewModel.UserName));
            // These subscriptions let the IsProcessing handlers below keep the login and recovery
            // flows mutually exclusive.
            LoginViewModel.PropertyChanged += LoginViewModel_PropertyChanged;
            ForgetViewModel.PropertyChanged += ForgetViewModel_PropertyChanged;
            RegistViewModel.PropertyChanged += RegistViewModel_PropertyChanged;
            // The handlers registered here, with this view model as recipient, switch the current
            // panel between the mobile and e-mail forms of the same flow.
            Messenger.Default.Register<ToEmailRegCmdEvent>(this, (action) => ToEmailRegExecute());
            Messenger.Default.Register<ToMoblieRegCmdEvent>(this, (action) => ToMoblieRegExecute());
            Messenger.Default.Register<ToEmailForgetCmdEvent>(this, (action) => ToEmailForgetExecute());
            Messenger.Default.Register<ToMoblieForgetCmdEvent>(this, (action) => ToMoblieForgetExecute());
            backpagecmd = new RelayCommand(OnBackPage);
            // These handlers bring the window back to the login panel after registration or
            // recovery, cancelling the login flow first.
            TestChange.TestEvent += RegistBack;
            TestChange.TestForgetEvent += ForgetBack;
        }

        public BitmapImage LoginBg
        {
            get
            {
                return loginbg;
            }
            set
            {
                loginbg = value;
                RaisePropertyChanged(nameof(LoginBg));
            }
        }

        public BitmapImage LeftBg
        {
            get
            {
                return leftbg;
            }
            set
            {
                leftbg = value;
                RaisePropertyChanged(nameof(LeftBg));
            }
        }

        public bool HasRegist
        {
            get
            {
                return hasregist;
            }
            set
            {
                hasregist = value;
                RaisePropertyChanged(nameof(HasRegist));
            }
        }

        public bool HasForget
        {
            get
            {
                return hasforget;
            }
            set
            {
                hasforget = value;
                RaisePropertyChanged(nameof(HasForget));
            }
        }

        public LoginViewModel LoginViewModel
        {
            get
            {
                return loginviewmodel;
            }
            set
            {
                loginviewmodel = value;
                RaisePropertyChanged(nameof(LoginViewModel));
            }
        }

        public ForgetViewModel ForgetViewModel
        {
            get
            {
                return forgetviewmodel;
            }
            set
            {
                forgetviewmodel = value;
                RaisePropertyChanged(nameof(ForgetViewModel));
            }
        }

        public RegistViewModel RegistViewModel
        {
            get
            {
                return registviewmodel;
            }
            set
            {
                registviewmodel = value;
                RaisePropertyChanged(nameof(RegistViewModel));
            }
        }

        public string Copyright
        {
            get
            {
                return _copyright;
            }
            set
            {
                _copyright = value;
                RaisePropertyChanged(nameof(Copyright));
            }
        }

        /// <summary>
        /// Private so that views bind only through NowView; setting it raises notifications for
        /// both names, so a binding to NowView refreshes too.
        /// </summary>
        private object ViewInfo
        {
            get
            {
                return _viewInfo;
            }
            set
            {
                _viewInfo = value;
                RaisePropertyChanged(nameof(ViewInfo));
                RaisePropertyChanged(nameof(NowView));
            }
        }

        /// <summary>
        /// Null means the login panel; otherwise it holds the object returned by RegistMobile,
        /// RegistEmail, ForgetMobile or ForgetEmail.
        /// </summary>
        public object NowView
        {
            get
            {
                return ViewInfo;
            }
            set
            {
                ViewInfo = value;
            }
        }

        public ICommand RegistCommand => registcommand;

        public ICommand ToMobileReg => _toMobileReg;

        public ICommand ToEmailReg => _toEmailReg;

        public ICommand ForgetPasswordCmd => forgetpasswordcmd;

        public ICommand ToMobileForget => _toMobileForget;

        public ICommand ToEmailForget => _toEmailForget;

        public ICommand BackPageCmd => backpagecmd;

        /// <summary>
        /// The three LoadInit calls run before the first await, so the children are initialised
        /// before any service result arrives.
        /// </summary>
        public override async void ViewLoaded()
        {
            LoginViewModel.LoadInit();
            ForgetViewModel.LoadInit();
            RegistViewModel.LoadInit();
            
            var validate = await AppVersionService.GetVersionForUpdate();
            LeftBg =await AppVersionService.GetLeftImg();
            LoginBg = await AppVersionService.GetRightImg();
            Copyright = await AppVersionService.GetCopyright();
            var mode = await AppVersionService.GetAppMode();
            // Precedence: when validate is true nothing further happens here; otherwise a true
            // mode sends AccountToDefaultEvent with Mode. ConfigInit runs only when both are false
            // and no login is already processing. Example: validate false, mode false and
            // IsProcessing true leave the login state untouched.
            if (validate)
            {
            }
            else if (mode)
            { 
                Messenger.Default.Send(new AccountToDefaultEvent(this, AccountClickCmdEnum.Mode));
            }
            else if (!LoginViewModel.IsProcessing)
            {
                LoginViewModel.ConfigInit();
            }
        }

        public override void ViewUnLoaded()
        {
        }

        /// <summary>
        /// Starting a login cancels any password recovery in progress; the handler reacts only to
        /// IsProcessing, and only when that value is true.
        /// </summary>
        private void LoginViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "IsProcessing":
                    {
                        if (LoginViewModel.IsProcessing)
                        {
                            ForgetViewModel.CancelProcess();
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Mirror of the login handler: starting recovery cancels a running login. Each handler
        /// acts only on a true value, so a change of IsProcessing to false is ignored by both.
        /// </summary>
        private void ForgetViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "IsProcessing":
                    {
                        if (ForgetViewModel.IsProcessing)
                        {
                            LoginViewModel.CancelProcess();
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// The registration form's HasRegist is mirrored on the window's HasRegist.
        /// </summary>
        private void RegistViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "HasRegist":
                    HasRegist = RegistViewModel.HasRegist;
                    break;
            }
        }

        /// <summary>
        /// 返回登录页面
        /// </summary>
        private void OnBackPage()
        {
            // The chained assignment sets HasRegist and then HasForget, each raising its own
            // notification; nulling ViewInfo then shows the login panel.
            HasForget = HasRegist = false;
            ViewInfo = null;
        }

        /// <summary>
        /// Unlike the mobile and e-mail variants, this clears the current panel and leaves the next
        /// step to LoginViewModel.OnRegist.
        /// </summary>
        private void RegistShow(string userName)
        {
            ViewInfo = null;
            HasForget = false;
            HasRegist = false;
            LoginViewModel.OnRegist();
        }

        /// <summary>
        /// The panel shown is whatever RegistViewModel.RegistMobile returns for the name currently
        /// in LoginViewModel.UserName.
        /// </summary>
        private void RegistMobileShow(string userName)
        {
            HasForget = false;
            HasRegist = false;
            ViewInfo = RegistViewModel.RegistMobile(LoginViewModel.UserName);
        }

        private void RegistEmailShow(string userName)
        {
            HasForget = false;
            HasRegist = false;
            ViewInfo = RegistViewModel.RegistEmail(LoginViewModel.UserName);
        }

        /// <summary>
        /// Same shape as RegistShow, but it hands over to LoginViewModel.OnForgetPassword and shows
        /// no panel.
        /// </summary>
        private void ForgetShow(string userName)
        {
            ViewInfo = null;
            HasRegist = false;
            HasForget = false;
            LoginViewModel.OnForgetPassword();
        }

        private void ForgetMobileShow(string userName)
        {
            HasRegist = false;
            HasForget = false;
            ViewInfo = ForgetViewModel.ForgetMobile(LoginViewModel.UserName);
        }

        private void ForgetEmailShow(string userName)
        {
            HasRegist = false;
            HasForget = false;
            ViewInfo = ForgetViewModel.ForgetEmail(LoginViewModel.UserName);
        }

        /// <summary>
        /// The login flow is cancelled before the flags and the panel are reset.
        /// </summary>
        private void RegistBack()
        {
            LoginViewModel.CancelProcess();
            HasRegist = HasForget = false;
            ViewInfo = null;
        }

        /// <summary>
        /// Switching from mobile to e-mail registration carries the mobile field's text over as the
        /// user name, which then seeds the e-mail form. Example: MobileText "abc" becomes
        /// LoginViewModel.UserName and is passed to RegistEmail.
        /// </summary>
        private void ToEmailRegExecute()
        {
            LoginViewModel.UserName = RegistViewModel.MobileText;
            ViewInfo = RegistViewModel.RegistEmail(LoginViewModel.UserName);
        }

        /// <summary>
        /// The reverse switch: the registration form's EmailText becomes the user name passed to
        /// RegistMobile.
        /// </summary>
        private void ToMoblieRegExecute()
        {
            LoginViewModel.UserName = RegistViewModel.EmailText;
            ViewInfo = RegistViewModel.RegistMobile(LoginViewModel.UserName);
        }

        /// <summary>
        /// Like RegistBack, but it raises HasForget once more after the reset, so a binding on it
        /// is notified twice.
        /// </summary>
        private void ForgetBack()
        {
            LoginViewModel.CancelProcess();
            HasRegist = HasForget = false;
            ViewInfo = null;
            RaisePropertyChanged(nameof(HasForget));
        }

        /// <summary>
        /// Recovery switch to mobile: ForgetViewModel.EmailText becomes the user name and seeds
        /// ForgetMobile.
        /// </summary>
        private void ToMoblieForgetExecute()
        {
            LoginViewModel.UserName = ForgetViewModel.EmailText;
            ViewInfo = ForgetViewModel.ForgetMobile(LoginViewModel.UserName);
        }

        /// <summary>
        /// Recovery switch to e-mail: ForgetViewModel.MobileText becomes the user name and seeds
        /// ForgetEmail.
        /// </summary>
        private void ToEmailForgetExecute()
        {
            LoginViewModel.UserName = ForgetViewModel.MobileText;
            ViewInfo = ForgetViewModel.ForgetEmail(LoginViewModel.UserName);
        }
    }
}
