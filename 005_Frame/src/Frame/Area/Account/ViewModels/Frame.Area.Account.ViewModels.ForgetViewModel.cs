using System;
using System.Text;
using Common.UIFrame.Services;
using Common.UIFrame.View;
using lang;
using Frame.Area.Formworks.Views;
using Frame.Area.LaunchPads.Views;
using GalaSoft.MvvmLight.Ioc;
using httpclient;
using Business.Model;
using Frame.Utils;
using LanguageResource;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using Frame.Area.Account.Views;
using System.Windows;
using System.Windows.Input;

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
        

        public ForgetViewModel()
        {
        }

        public bool IsMobileReg { get => _isMobileReg; set => _isMobileReg = value; }
        public bool IsEmailReg { get => _isEmailReg; set => _isEmailReg = value; }
        public bool MobileShow { get => _mobileShow; set => _mobileShow = value; }
        public bool EmailShow { get => _emailShow; set => _emailShow = value; }
        public string NameTip { get => _nameTip; set => _nameTip = value; }
        public string CaptchTip { get => LanguageHelper.GetString("aut.tip.iForgetPassword.captcha"); }
        public string PasswordTip { get => LanguageHelper.GetString("aut.tip.iForgetPassword.setPassword"); }
        public int UpdateCount { get => updatecount; set => updatecount = value; }
        public bool CanSend { get => _canSend; set => _canSend = value; }
        public bool CanSubmit { get => _canSubmit; set => _canSubmit = value; }
        public string CaptchText { get => _captchText; set => _captchText = value; }
        public string Mobile { get => _mobile; set => _mobile = value; }
        public string Email { get => _email; set => _email = value; }
        public string Code { get => _code; set => _code = value; }
        public string Password { get => _password; set => _password = value; }
        public string Password2 { get => _password2; set => _password2 = value; }

        public RelayCommand FindPwdCommand => _findPwdCommand ?? (_findPwdCommand = new RelayCommand(OnFindPwd));
        public RelayCommand CaptchCommand => _captchCommand ?? (_captchCommand = new RelayCommand(OnCaptch));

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
            else
            {
                MessageHelper.Error(LanguageHelper.GetString("com.tip.operation.fail"), new Exception());
            }
        }

        public void OnCaptch()
        {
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
            var updator = new System.Windows.Forms.Timer();
            updator.Interval = 1000;
            double p = 0;
            updator.Tick += (sender, e) =>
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
