/*
 * Backs the password reset panels (mobile or e-mail): sends the code to the account's phone or
 * address (LoginBll), checks the new password, resets it (LoginBll.UpdatePassword), then brings
 * the sign-in window back to the login panel and logs in with the new password.
 */
using System;
using System.Text;
using Business.Bll;
using Business.Entity;
using Common.UIFrame.View;
using Core.Event.ToAccount;
using Frame.Area.Account.View;
using Frame.Service;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using LanguageResource;
using GalaSoft.MvvmLight.Command;
using System.Windows;
using System.Windows.Input;
#if FOREIGN // usings of another product (its login window and services)
using Common.UIFrame.Services;
using lang;
using Frame.Area.Formworks.Views;
using Frame.Area.LaunchPads.Views;
using httpclient;
using Business.Model;
using Frame.Utils;
using Frame.Area.Account.Views;
#endif

namespace Frame.Area.Account.ViewModels
{
    public class ForgetViewModel: ViewModelDefault
    {

        const double _countdownSecond = 60;
        private bool _isMobileReg;
        private bool _isEmailReg;
        private bool _mobileShow;
        private bool _emailShow;
        private bool _canSend;
        private string _captchText;
        private string _nameTip;
        private string _email;
        private string _mobile;
        private string _code;
        private string _password;
        private string _password2;
        private RelayCommand _findPwdCommand;
        private RelayCommand _captchCommand;
        private int updatecount;
        private bool _canSubmit;
        private bool _isProcessing;
        private RelayCommand _toEmailForgetCmd;
        private RelayCommand _toMobileForgetCmd;
        

        public ForgetViewModel()
        {
        }

        public bool IsMobileReg { get => _isMobileReg; set => _isMobileReg = value; }
        public bool IsEmailReg { get => _isEmailReg; set => _isEmailReg = value; }
        public bool MobileShow { get => _mobileShow; set => Set(ref _mobileShow, value); }
        public bool EmailShow { get => _emailShow; set => Set(ref _emailShow, value); }
        public string NameTip { get => _nameTip; set => Set(ref _nameTip, value); }
        public string CaptchTip { get => LanguageHelper.GetString("aut.tip.iForgetPassword.captcha"); }
        public string PasswordTip { get => LanguageHelper.GetString("aut.tip.iForgetPassword.setPassword"); }
        public int UpdateCount { get => updatecount; set => Set(ref updatecount, value); }
        public bool CanSend { get => _canSend; set => Set(ref _canSend, value); }
        public bool CanSubmit { get => _canSubmit; set => Set(ref _canSubmit, value); }
        public string CaptchText { get => _captchText; set => Set(ref _captchText, value); }
        public string Mobile { get => _mobile; set => Set(ref _mobile, value); }
        public string Email { get => _email; set => Set(ref _email, value); }
        public string Code { get => _code; set => Set(ref _code, value); }
        public string Password { get => _password; set => Set(ref _password, value); }
        public string Password2 { get => _password2; set => Set(ref _password2, value); }

        public RelayCommand FindPwdCommand => _findPwdCommand ?? (_findPwdCommand = new RelayCommand(OnFindPwd));
        public RelayCommand CaptchCommand => _captchCommand ?? (_captchCommand = new RelayCommand(OnCaptch));
        public RelayCommand ToEmailForgetCmd => _toEmailForgetCmd ?? (_toEmailForgetCmd = new RelayCommand(() => Messenger.Default.Send(new ToEmailForgetCmdEvent())));
        public RelayCommand ToMobileForgetCmd => _toMobileForgetCmd ?? (_toMobileForgetCmd = new RelayCommand(() => Messenger.Default.Send(new ToMoblieForgetCmdEvent())));

        /// <summary>True while a code is requested or the password is reset.</summary>
        public bool IsProcessing { get => _isProcessing; set => Set(ref _isProcessing, value); }
        /// <summary>What is typed in the mobile / e-mail field (carried over when switching form).</summary>
        public string MobileText => Mobile;
        public string EmailText => Email;

        private void OnFindPwd()
        {

            if (string.IsNullOrEmpty(Code))
            {
                MessageHelper.Error(LanguageHelper.GetString("aut.tip.iForgetPassword.captchErrorNull"), new Exception());
                return;
            }

            if (string.IsNullOrEmpty(Password))
            {
                MessageHelper.Error(LanguageHelper.GetString("aut.tip.login.changePassword.passwordErrorNull"), new Exception());
                return;
            }
            if (string.IsNullOrEmpty(Password) || !(Password.Trim().Length >= 8 && Password.Trim().Length <= 30))
            {
                MessageHelper.Error(LanguageHelper.GetString("aut.tip.login.changePassword.passwordError"), new Exception());
                return;
            }
            if (string.IsNullOrEmpty(Password) || !RegexUtil.isNum(Password.Trim()))
            {
                MessageHelper.Error(LanguageHelper.GetString("aut.tip.login.changePassword.passwordError"), new Exception());
                return;
            }
            if (string.IsNullOrEmpty(Password2))
            {
                MessageHelper.Error(LanguageHelper.GetString("aut.tip.login.changePassword.passwordErrorNull"), new Exception());
                return;
            }

            if (Password != Password2)
            {
                MessageHelper.Error(LanguageHelperExtensions.GetString(LanguageHelper.GetString("aut.tip.register.account.passwordNoEqual")),new Exception());
                return;
            }

#if FOREIGN // its password service and login window
            string encryptedPassword = MD5Encrypt64.MD5Encrypt(Password).ToLower();
            string userName = !string.IsNullOrEmpty(Mobile) ? Mobile : Email;
            var entity = new Uzb_Send()
            {
                userName = userName,
                password = encryptedPassword,
                userCode = Code,
                companyCode = "administrators"
            };

            DataResult dataResult = UserInfoService.FindPwd(entity);
            if(dataResult.TagInt1 == 1)
            {
                 MessageBoxEx msgbox = new MessageBoxEx(LanguageHelper.GetString("aut.tip.changePasswd.success"));
                 msgbox.ShowOk();
                var login = SimpleIoc.Default.GetInstance<LoginWindow>();
                var vm = SimpleIoc.Default.GetInstance<LoginViewModel>();

                    vm.UserName = userName;
                    vm.Password = encryptedPassword;
                    login.Show();
                    login.renewPassword.Visibility = Visibility.Collapsed;
                    login.SetUserName();
                    Application.Current.Windows[1].Close();
                    Application.Current.Windows[0].Close();
                    if (vm.LoginCommand is ICommand command)
                        command.Execute(vm);
                //走到登录窗口
                return;

            }
#else
            string userName = IsEmailReg ? Email : Mobile;
            var entity = new FindPwdInput()
            {
                Mobile = IsEmailReg ? null : Mobile,
                Email = IsEmailReg ? Email : null,
                Code = Code,
                Password = Password
            };

            IsProcessing = true;
            bool done = LoginBll.Instance.UpdatePassword(entity);
            IsProcessing = false;
            if (done)
            {
                 MessageBoxEx msgbox = new MessageBoxEx(LanguageHelper.GetString("aut.tip.changePasswd.success"));
                 msgbox.ShowOk();
                //走到登录窗口
                TestChange.RaiseTestForgetEvent();
                LoginWith(userName, Password);
                return;

            }
#endif
            else
            {
                MessageHelper.Error(LanguageHelper.GetString("com.tip.operation.fail"), new Exception());
            }
        }

        public void OnCaptch()
        {
#if FOREIGN // its code service; mobile only
            if (string.IsNullOrEmpty(Mobile))
            {
                MessageHelper.Error(LanguageHelper.GetString("com.input.mobileIsEmpty"), new Exception());
                return;
            }


            var entity = new Uzb_Send()
            {
                phone = Mobile
            };
            DataResult dataResult = UserInfoService.SendPhoneFindPwdCode(entity);
            if (dataResult.TagInt1 == 1)
#else
            string to = IsEmailReg ? Email : Mobile;
            if (string.IsNullOrEmpty(to))
            {
                MessageHelper.Error(LanguageHelper.GetString(IsEmailReg ? "com.input.emailIsEmpty" : "com.input.mobileIsEmpty"), new Exception());
                return;
            }


            var entity = new CaptchaInput()
            {
                Category = IsEmailReg ? EnumCaptchaCategory.Email : EnumCaptchaCategory.Mobile,
                To = to
            };
            string sent = IsEmailReg ? LoginBll.Instance.GetCaptchaEmail(entity) : LoginBll.Instance.GetCaptcha(entity);
            if (!string.IsNullOrEmpty(sent))
#endif
            {
                updatecount = (int)_countdownSecond;
                RegisterUpdate();
                new MessageBoxEx(LanguageHelper.GetString("aut.tip.findPasswd.success")).ShowOk();
            }
            else
            {
                MessageHelper.Error(LanguageHelper.GetString("com.service.message.send.error"), new Exception());
            }

        }


        public override void ViewLoaded()
        {
            
        }

        /// <summary>
        /// The sign-in window opened: nothing runs, the code and passwords are empty.
        /// </summary>
        public void LoadInit()
        {
            IsProcessing = false;
            Code = Password = Password2 = string.Empty;
            CanSend = true;
        }

        public void CancelProcess()
        {
            IsProcessing = false;
        }

        /// <summary>The reset panel by mobile, with the given account filled in.</summary>
        public object ForgetMobile(string userName)
        {
            MobileLoad(userName);
            return new ForgetView { DataContext = this };
        }

        /// <summary>The reset panel by e-mail.</summary>
        public object ForgetEmail(string userName)
        {
            EmailLoad(userName);
            return new ForgetEmail { DataContext = this };
        }

        /// <summary>
        /// Logs in with the account and its new password on the login panel.
        /// </summary>
        private void LoginWith(string userName, string password)
        {
            var vm = SimpleIoc.Default.GetInstance<LoginViewModel>();
            vm.UserName = userName;
            vm.Password = password;
            vm.LoginCommand.Execute(null);
        }

        public void MobileLoad(string userName)
        {
            _isMobileReg = true;
            _isEmailReg = false;
            _mobileShow = true;
            _emailShow = false;
            NameTip = LanguageHelper.GetString("aut.tip.iForgetPassword.mobile");
            Mobile = userName;
        }

        public void EmailLoad(string userName)
        {
            _isMobileReg = false;
            _isEmailReg = true;
            _mobileShow = false;
            _emailShow = true;
            NameTip = LanguageHelper.GetString("aut.tip.iForgetPassword.email");
            Email = userName;
        }

        void RegisterUpdate()
        {
            CanSend = false;
            CaptchText = LanguageHelperExtensions.GetString(LanguageHelper.GetString("aut.tip.iForgetPassword.captchaCountDown")).Replace("{0}", UpdateCount.ToString());
            var updator = new System.Timers.Timer();
            updator.Interval = 1000;
            double p = 0;
            updator.Elapsed += (sender, e) =>
            {
                p += updator.Interval;
                if (p < _countdownSecond * 1000)
                {
                    double v = p / 1000;
                    UpdateCount = (int)(_countdownSecond - v);
                    CaptchText = LanguageHelperExtensions.GetString(LanguageHelper.GetString("aut.tip.iForgetPassword.captchaCountDown")).Replace("{0}", UpdateCount.ToString());
                }
                else
                {
                    CanSend = true;
                    CaptchText = string.Empty;
                    updator?.Stop();
                }
            };
            updator.Start();
        }


    }
}
