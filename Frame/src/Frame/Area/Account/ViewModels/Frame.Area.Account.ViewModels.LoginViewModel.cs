/*
 * Backs the login panel: account and password, the login through LoginBll (then the user, module
 * and balance caches and the switch to the shell), the refusal messages by the service's code, and
 * the unauthorised-device path (request a device code by e-mail, log in again with it).
 */
using Common.UIFrame.View;
using BrowserClient;
using Business.Bll;
using Business.Cache;
using Business.Entity;
using CommonServiceLocator;
using Core.Kernel;
using Frame.Area.Account.View;
using System;
using System.Text;
using System.Windows;
using System.Windows.Input;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using LanguageResource;
using Forms = System.Windows.Forms;
using GalaSoft.MvvmLight.Command;
#if FOREIGN // usings of another product (its login window, services and navigation)
using Business.Model;
using httpclient;
using Frame.Area.Account.Views;
using Frame.Area.Formworks.Views;
using Frame.Area.LaunchPads.Views;
using Frame.Utils;
using PointType = CanvasView.Model.PointType;
using model;
using Common.UIFrame.Services;
using Frame.Areas;
using Frame.Area.Account.CrossUtil;
#endif

namespace Frame.Area.Account.ViewModels
{
    public class LoginViewModel : ViewModelDefault
    {
        #region 成员变量
        private string _errortype;
        private System.Windows.Media.ImageSource _logo;
        private string _userName;
        private string _password;
        private string _userNameMask;
        private ICommand _loginCommand;
        private ICommand closeWindowCommand;
        private bool _isProcessing;
        private bool _keepLogin;
        private string _deviceTip;
        private string _deviceCode;
        private ICommand _deviceCodeCmd;
        private ICommand _deviceLoginCmd;
        private UnauthorizedDeviceCode deviceWindow;
        /// <summary>appSettings key of the user name kept by "keep login".</summary>
        private const string KeepUserNameKey = "LoginUserName";
        #endregion

        #region 构造函数
        public LoginViewModel()
        {
            
        }
        #endregion

        #region 字段
        public string Errortype
        {
            get { return _errortype; }
            set
            {
                _errortype = value;
            }
        }
        public System.Windows.Media.ImageSource Logo
        {
            get { return _logo; }
            set
            {
                _logo = value;
            }
        }
        public string UserName
        {
            get { return _userName; }
            set
            {
                Set(ref _userName, value);
            }
        }
        public string Password
        {
            get { return _password; }
            set
            {
                Set(ref _password, value);
            }
        }
        /// <summary>True while a login runs (AccountViewModel then cancels a password reset).</summary>
        public bool IsProcessing
        {
            get { return _isProcessing; }
            set { Set(ref _isProcessing, value); }
        }
        /// <summary>Keep the user name for the next start.</summary>
        public bool KeepLogin
        {
            get { return _keepLogin; }
            set { Set(ref _keepLogin, value); }
        }
        /// <summary>Text of the device-code window.</summary>
        public string DeviceTip
        {
            get { return _deviceTip; }
            set { Set(ref _deviceTip, value); }
        }
        /// <summary>The code from the device-code e-mail, sent with the next login.</summary>
        public string DeviceCode
        {
            get { return _deviceCode; }
            set { Set(ref _deviceCode, value); }
        }
        public string UserNameMask
        {
            get { return _userNameMask; }
            set
            {
                _userNameMask = value;
            }
        }
        #endregion

        #region 登录界面命令

        public ICommand LoginCommand => _loginCommand ?? (_loginCommand = new RelayCommand(OnLoginProcess));
        public ICommand DeviceCodeCmd => _deviceCodeCmd ?? (_deviceCodeCmd = new RelayCommand(OnDeviceCode));
        public ICommand DeviceLoginCmd => _deviceLoginCmd ?? (_deviceLoginCmd = new RelayCommand(OnDeviceLogin));

        private void OnLoginProcess()
        {
            IsProcessing = true;
            try
            {
                OnLogin();
            }
            finally
            {
                IsProcessing = false;
            }
        }
        public ICommand CloseWindowCommand => closeWindowCommand ?? (closeWindowCommand = new RelayCommand(OnCloseWinAction));

        private void OnLogin()
        {
            if (string.IsNullOrEmpty(UserName))
            {
                MessageHelper.Error(LanguageHelper.GetString("com.input.accountLengthError"), new Exception());
                return;
            }
            if (string.IsNullOrEmpty(Password))
            {
                MessageHelper.Error(LanguageHelper.GetString("com.input.passwordIsEmpty"), new Exception());
                return;
            }
#if FOREIGN
            DataResult dataResult = UserInfoService.UserLogin(new SelectEntity()
            {
                uname = UserName,
                pwd = Password,
            });

            httpclient.Data data;
            if (dataResult.TagInt1 == 1)
            {
                CommonData.LoginLoger = data = dataResult.Content as httpclient.Data;
#else
            DataResult dataResult = UserLogin();

            if (dataResult.TagInt1 == 1)
            {
#endif

                Application.Current.Dispatcher.Invoke(() => ToMain());
            }
            else if (dataResult.TagInt1 == MessageDefine.login_data_empty)
            {
                MessageHelper.Error(LanguageHelper.GetString("aut.tip.login.accountErrorNull"), new Exception());
                return;
            }
            else if (dataResult.TagInt1 == MessageDefine.login_device_unauthorized)
            {
                ShowDeviceCode();
                return;
            }
            else if (dataResult.TagInt1 == MessageDefine.login_not_activated)
            {
                new MessageBoxEx(LanguageHelper.GetString("aut.tip.login.account.notActivated")).ShowOk();
                return;
            }
            else if (dataResult.TagInt1 == MessageDefine.login_data_firstName)
            {
                MessageHelper.Error(LanguageHelper.GetString("aut.tip.login.account(mail)ErrorNull"), new Exception());
                return;
            }
            else if (dataResult.TagInt1 == MessageDefine.login_data_lastName)
            {
                MessageHelper.Error(LanguageHelper.GetString("aut.tip.login.account(sms)ErrorNull"), new Exception());
                return;
            }
            else if (dataResult.TagInt1 == MessageDefine.aut_register_password_is_wrong)
            {
                MessageHelper.Error(LanguageHelper.GetString("aut.tip.register.password.illegal"), new Exception());
                return;
            }
            else if (dataResult.TagInt1 == MessageDefine.login_user_rp)
            {
                MessageBoxEx msgbox = new MessageBoxEx(LanguageHelper.GetString("aut.tip.login.account.repeatLogin"));
                msgbox.ShowOk();
                return;
            }
            else if (dataResult.TagInt1 == MessageDefine.login_user_ba)
            {
                MessageHelper.Error(LanguageHelper.GetString("aut.tip.login.account.badAccount"), new Exception());
                return;
            }
            else if (dataResult.TagInt1 == MessageDefine.login_company_be)
            {
                MessageHelper.Error(LanguageHelper.GetString("aut.tip.login.account.badEmail"), new Exception());
                return;
            }
            else if (dataResult.TagInt1 == MessageDefine.login_user_if)
            {
                MessageHelper.Error(LanguageHelper.GetString("aut.tip.login.account.isForbidden"), new Exception());
                return;
            }
            else if (dataResult.TagInt1 == MessageDefine.login_error_total)
            {
                MessageHelper.Error(LanguageHelper.GetString("aut.tip.login.account.loginError"), new Exception());
                return;
            }
            else if (dataResult.TagInt1 == MessageDefine.register_company_nf)
            {
                MessageHelper.Error(LanguageHelperExtensions.GetString(LanguageHelper.GetString("com.service.message.UseRegisten.error")), new Exception());
                return;
            }
            else if (dataResult.TagInt1 == MessageDefine.licence_file_des_error)
            {
                MessageHelper.Error(LanguageHelper.GetString("aut.tip.license.error"), new Exception());
                return;
            }
            else if (dataResult.TagInt1 == MessageDefine.license_time_error)
            {
                MessageHelper.Error(LanguageHelper.GetString("aut.tip.license.error1"), new Exception());
                return;
            }
            else if (dataResult.TagInt1 == MessageDefine.result_data_notfound)
            {
                MessageHelper.Error(LanguageHelper.GetString("com.notFound"), new Exception());
                return;
            }
            else if (dataResult.TagInt1 == MessageDefine.license_count_error)
            {
                MessageHelper.Error(LanguageHelper.GetString("aut.tip.license.error2"), new Exception());
                return;
            }
            else
            {
                MessageHelper.Error(LanguageHelper.GetString("com.tip.operation.fail"), new Exception());
                return;
            }
        }

#if FOREIGN // login window, navigation and credential cache of another product
        private void ToMain()
        {
            if (null == CommonData.LoginLoger)
                return;

            #region  用户名到静态内存变量
            CommonData.UserName = UserName;
            SetUserByUserName(CommonData.UserName);
            SetCommonData(CommonData.LoginLoger);
            SetCurrJob();

            #endregion

            // 通知mainViewModel切换到主界面
            Messenger.Default.Send(new MainNavModel()
            {
                PrevArea = AreaType.Account,
                Currentarea = AreaType.LaunchPad,
                Currentpage = Pagetype.LaunchPad_Welcome
            });

            //钥匙使用授权
            KeyUtil.Authorize(KeyAuthorization.write, true);
            //关闭登录窗体,清空内存变量.
            CommonData.LoginLoger = null;
            if (SimpleIoc.Default.GetInstance<LoginWindow>().checkKeep.IsChecked == true)
            {
                CacheUtil.UniqueUtil.securityEntity.userName = UserName;
                CacheUtil.UniqueUtil.securityEntity.userPwd = Password;
                CacheUtil.UniqueUtil.securityEntity.selectedCompany = SimpleIoc.Default.GetInstance<LoginViewModel>().CompanyCode;
            }
            else
            {
                CacheUtil.UniqueUtil.securityEntity.userName = "";
                CacheUtil.UniqueUtil.securityEntity.userPwd = "";
                CacheUtil.UniqueUtil.securityEntity.selectedCompany = "";
            }
            CacheUtil.EncryptUtil.WriteSecurityEntity();
            MainWindow mainWindow = SimpleIoc.Default.GetInstance<MainWindow>();
            //与主窗口进行连接.
            System.Windows.Application.Current.MainWindow = mainWindow;
            System.Windows.Application.Current.ShutdownMode = System.Windows.ShutdownMode.OnMainWindowClose;
            Messenger.Default.Unregister<MapData>(SimpleIoc.Default.GetInstance<LoginViewModel>());
            //主界面放到指定位置.
            if (CacheUtil.UniqueUtil.cashData.cashWindowLocatin && CacheUtil.UniqueUtil.cashData.windowLocatins.Count >= 2)
            {
                mainWindow.Loaded += (_, __) =>
                {
                    mainWindow.Left = CacheUtil.UniqueUtil.cashData.windowLocatins[1].X;
                    mainWindow.Top = CacheUtil.UniqueUtil.cashData.windowLocatins[1].Y;
                    mainWindow.Width = CacheUtil.UniqueUtil.cashData.windowLocatins[1].Width;
                    mainWindow.Height = CacheUtil.UniqueUtil.cashData.windowLocatins[1].Height;
                };
            }
            SimpleIoc.Default.GetInstance<LoginWindow>().Close();
        }

        //窗体的关闭
        private void OnCloseWinAction()
        {
            SimpleIoc.Default.GetInstance<LoginWindow>().Close();
            if (SimpleIoc.Default.GetInstance<LoginWindow>().checkKeep.IsChecked == true)
            {
                CacheUtil.UniqueUtil.securityEntity.userName = UserName;
                CacheUtil.UniqueUtil.securityEntity.userPwd = Password;
                CacheUtil.UniqueUtil.securityEntity.selectedCompany = SimpleIoc.Default.GetInstance<LoginViewModel>().CompanyCode;
            }
            else
            {
                CacheUtil.UniqueUtil.securityEntity.userName = "";
                CacheUtil.UniqueUtil.securityEntity.userPwd = "";
                CacheUtil.UniqueUtil.securityEntity.selectedCompany = "";
            }
            CacheUtil.EncryptUtil.WriteSecurityEntity();
        }
#else
        private void ToMain()
        {
            if (null == AccountInfoCache.Instance.LoginInfo)
                return;

            #region  用户名到静态内存变量
            UserInfoCache.Instance.LoadData();
            AccountInfoCache.Instance.SetBalanceEntity();
            #endregion
            // The balance query ends a refused session (the sign-in window stays).
            if (null == AccountInfoCache.Instance.LoginInfo)
                return;

            SaveKeepLogin();
            deviceWindow?.Close();
            // 通知切换到主界面
            ServiceLocator.Current.GetInstance<IFrameService>().SwitchView("Main", null, null);
        }

        //窗体的关闭
        private void OnCloseWinAction()
        {
            SaveKeepLogin();
            Application.Current.MainWindow?.Close();
        }
#endif

        private void SaveKeepLogin()
        {
            CustomConfigurationManager.Save(KeepUserNameKey, KeepLogin ? UserName : string.Empty);
        }

        /// <summary>
        /// LoginBll does the login; TagInt1 is 1 when signed in, else the code of the refusal.
        /// </summary>
        private DataResult UserLogin()
        {
            string errortype = null;
            var ok = LoginBll.Instance.LoginWithUserNameAndPassword(UserName, Password, ref errortype);
            Errortype = errortype;
            int code;
            if (!ok)
                return new DataResult { TagInt1 = int.TryParse(errortype, out code) ? code : 0 };
            AccountInfoCache.Instance.SetLoginInfo(new LoginOutput { usreName = UserName });
            return new DataResult { TagInt1 = 1 };
        }

        /// <summary>
        /// The device is not authorised for this account: the device-code window opens (once).
        /// </summary>
        private void ShowDeviceCode()
        {
            DeviceTip = LanguageHelper.GetString("aut.tip.login.device.unauthorized");
            if (deviceWindow != null)
                return;
            deviceWindow = new UnauthorizedDeviceCode { DataContext = this, Owner = Application.Current.MainWindow };
            deviceWindow.Closed += (s, e) => deviceWindow = null;
            deviceWindow.Show();
        }

        /// <summary>
        /// The service e-mails a device code to the account's address (it answers that address).
        /// </summary>
        private void OnDeviceCode()
        {
            var email = LoginBll.Instance.UnauthorizedDeviceCodeRequestEmail(UserName, Password);
            if (string.IsNullOrEmpty(email))
            {
                MessageHelper.Error(LanguageHelper.GetString("com.service.message.send.error"), new Exception());
                return;
            }
            DeviceTip = LanguageHelper.GetString("aut.tip.login.device.sent") + " " + email;
        }

        /// <summary>
        /// Logs in again with the device code (LoginBll sends it as checkCode, for this login only).
        /// </summary>
        private void OnDeviceLogin()
        {
            Core.Plugin.PluginContext.CheckCode = DeviceCode;
            OnLoginProcess();
            Core.Plugin.PluginContext.CheckCode = null;
        }

        #endregion

        #region 公共方法

        public override void ViewLoaded()
        {
        }

        /// <summary>
        /// The sign-in window opened: no login runs, the password and device code are empty.
        /// </summary>
        public void LoadInit()
        {
            IsProcessing = false;
            Password = string.Empty;
            DeviceCode = string.Empty;
        }

        /// <summary>
        /// Fills the user name kept by "keep login" (when none is typed yet).
        /// </summary>
        public void ConfigInit()
        {
            var kept = CustomConfigurationManager.AppSettings[KeepUserNameKey];
            if (string.IsNullOrEmpty(UserName) && !string.IsNullOrEmpty(kept))
            {
                UserName = kept;
                KeepLogin = true;
            }
        }

        /// <summary>
        /// Stops the login flow (the window went to another panel).
        /// </summary>
        public void CancelProcess()
        {
            IsProcessing = false;
        }

        /// <summary>
        /// "Register" on the login panel opens the registration by mobile.
        /// </summary>
        public void OnRegist()
        {
            SimpleIoc.Default.GetInstance<AccountViewModel>().ToMobileReg.Execute(null);
        }

        /// <summary>
        /// "Forgot password" opens the reset by mobile.
        /// </summary>
        public void OnForgetPassword()
        {
            SimpleIoc.Default.GetInstance<AccountViewModel>().ToMobileForget.Execute(null);
        }

        #endregion

    }
}
