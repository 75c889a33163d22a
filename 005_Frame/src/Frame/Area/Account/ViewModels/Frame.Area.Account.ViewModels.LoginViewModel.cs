using Common.UIFrame.View;
using BrowserClient;
using Business.Model;
using httpclient;
using Frame.Area.Account.Views;
using Frame.Area.Formworks.Views;
using Frame.Area.LaunchPads.Views;
using Frame.Utils;
using System;
using System.Text;
using System.Windows;
using System.Windows.Input;
using PointType = CanvasView.Model.PointType;
using model;
using Common.UIFrame.Services;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using LanguageResource;
using Forms = System.Windows.Forms;
using GalaSoft.MvvmLight.Command;
using Frame.Areas;
using Frame.Area.Account.CrossUtil;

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
                _userName = value;
            }
        }
        public string Password
        {
            get { return _password; }
            set
            {
                _password = value;
            }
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

        public ICommand LoginCommand => _loginCommand ?? (_loginCommand = new RelayCommand(OnLogin));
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
            DataResult dataResult = UserInfoService.UserLogin(new SelectEntity()
            {
                uname = UserName,
                pwd = Password,
            });

            httpclient.Data data;
            if (dataResult.TagInt1 == 1)
            {
                CommonData.LoginLoger = data = dataResult.Content as httpclient.Data;

                Application.Current.Dispatcher.Invoke(() => ToMain());
            }
            else if (dataResult.TagInt1 == MessageDefine.login_data_empty)
            {
                MessageHelper.Error(LanguageHelper.GetString("aut.tip.login.accountErrorNull"), new Exception());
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


        #endregion

        #region 公共方法

        public override void ViewLoaded()
        {
        }

        #endregion

    }
}
