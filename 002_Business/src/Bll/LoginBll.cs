using Business.Entity;
using Common;
using Common.Encryption;
using Common.Http;
using Common.Model;
using Entity = Business.Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Claims;
using System.Security.Principal;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System.Collections;
using Microsoft.Win32;
using System.IdentityModel.Tokens.Jwt;
using Microsoft.IdentityModel.Tokens;
using Core.Security.Cryptography;
using Core.Loads;
using Common.Http.Utils;
using Core.Personalize;
using Common.UIFrame.Utils;
using Common.IO;
using Core.Plugin;
using Business.Entity.Login;
using Comfort.Common.IO;
using Common.Http.Uploading;
using Common.UIFrame.Controls;
using Common.UIFrame.Context;
using Common.Plugin;
using Comfort.Common.Foundation.Extensions;
using Comfort.Common.Driver;
using Comfort.Common.Business;
using MVVM.View;
using Core.Types;
using Common.Utils;
using MVVM.ViewModel.Attributes;
using Common.Security;
using Core.Types.Jwt;
using Common.UIFrame.Commands;
using Business.Entity.Customer;
using MVVM.Continue;

namespace Business.Bll
{
    public class LoginBll
    {
        private static readonly LoginBll cache = new LoginBll();
        public static LoginBll Instance => cache;
        private const string ClaimTokenType = "_token";
        #region 身份认证
        /// <summary>
        /// 使用JWT登录
        /// </summary>
        /// <param name="token">JWT Token</param>
        /// <param name="principal">当前身份</param>
        public void SignIn(string token, IPrincipal principal = null)
        {
            var si0 = typeof(Tool).Assembly.GetType("\u0043o\u006Dfort.Common\u002ESecurity\u002EAuthentication\u002ESignInManager", true);
            var si1 = si0.GetProperty("\u0049n\u0073t\u0061n\u0063\u0065").GetValue(null) as System.ComponentModel.INotifyPropertyChanged;
            if (si1 == null) return;
            if (string.IsNullOrWhiteSpace(token)) return;
            var jwt = new JwtSecurityToken(token);
            var ci = new ClaimsIdentity(jwt.Claims, AppSession.Admin.Attr.Browser);
            si1.GetType().GetMethod("\u0053\u0065\u0074\u0043\u0075\u0072\u0072\u0065\u006E\u0074\u0050\u0072\u0069\u006E\u0063\u0069\u0070\u0061\u006C").Invoke(si1, new object[] { principal });
            ci.AddClaim(new Claim(ClaimTokenType, token));
        }
        //保存权限当地
        public static void SetUserback(string token, IEnumerable<Claim> claims)
        {

            var claimsStr = string.Empty;

            foreach (var item in claims)
            {
                if (item.Type.Contains(" "))
                {
                    continue;
                }
                if (claimsStr.Length != 0)
                {
                    claimsStr += " " + item.Type + "?" + item.Value;
                    continue;
                }
                claimsStr += item.Type + "?" + item.Value;
            }
            var account = new AccountData();
            account.User = new UserData();
            account.Token = token;
            account.UserName = AppSession.Account.UserName;
            account.Name = AppContext.Name;
            account.User.Mobile = AppSession.Account.User.Mobile;
            account.User.Email = AppSession.Account.User.Email;
            account.User.AvatarImage = AppSession.Account.User.AvatarImage;
            account.User.Sex = AppSession.Account.User.Sex;
            account.User.Phone = AppSession.Account.User.Phone;
            account.writnotie = new Notifie();
            FileWriter.Instance.Write(AppContext.UserData + "\\userdata.dat", JsonConvert.SerializeObject(account));
            if (claimsStr.Length == 0)
            {
                return;
            }
            FileWriter.Instance.Write(AppContext.UserData + "\\userlogin.dat", Encryption.DESEncrypt(claimsStr, Encryption.Token256, Encryption.Iv));

        }

        //保存权限当地
        public static void SetUser(string token, AppClaim claim)
        {
            var claims = new List<Claim>
            {
                new Claim(claim.Type, claim.Value)
            };
            var claimsStr = string.Empty;

            foreach (var item in claims)
            {
                if (claimsStr.Length != 0)
                {
                    claimsStr += " " + item.Type + "?" + item.Value;
                    continue;
                }
                claimsStr += item.Type + "?" + item.Value;
            }
            var account = new AccountData();
            account.User = new UserData();
            account.Token = token;
            account.UserName = AppSession.Account.UserName;
            account.Name = AppContext.Name;
            account.User.Mobile = AppSession.Account.User.Mobile;
            account.User.Email = AppSession.Account.User.Email;
            account.User.AvatarImage = AppSession.Account.User.AvatarImage;
            account.User.Sex = AppSession.Account.User.Sex;
            account.User.NickName = AppSession.Account.User.NickName;
            account.User.Phone = AppSession.Account.User.Phone;
            account.writnotie = new Notifie();
            FileWriter.Instance.Write(AppContext.UserData + "\\userdata.dat", JsonConvert.SerializeObject(account));
            FileWriter.Instance.Write(AppContext.UserData + "\\userlogin.dat", Encryption.DESEncrypt(claimsStr, Encryption.Token256, Encryption.Iv));

        }
        public void writelogin(Result<LoginOutput> result, string userName)
        {
            WebClient<Result<string>>.Instance.LoginToWxPush(
                AppContext.UserInfo.ClientName,
                !String.IsNullOrWhiteSpace(userName) ? userName : (result.Data.user.Phone + result.Data.user.Email),
                $"尊敬的{AppContext.UserInfo.ClientName}代理商！上位机登录成功，请知晓!登录IP:{AppContext.Ip},登录时间:{AppContext.UserInfo.LoginTime},更多信息请登陆后台管理系统查看。",
                "reminder");
        }

        /// <summary>
        /// 未授权设备验证码登录发送邮箱
        /// </summary>
        /// <returns></returns>
        public string UnauthorizedDeviceCodeRequestEmail(string userName, string password)
        {
            var obj = new
            {
                UserName = userName,
                password = password
            };
            var result = new Result<string>();
            Task.Current.Run(() =>
            {
                result = WebClient<Result<string>>.
                RestPost("ac/entry/device/logon", request: obj);
            })
            .AsyncWait(s => result.Message = s);
            return result.Data;
        }

        /// <summary>
        /// 用户名密码登录
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public bool LoginWithUserNameAndPassword(string userName, string password, ref string errortype)
        {
            var context = AppContext.Current;
            var result = new Result<LoginOutput>();
            Task.Current.Run(() =>
            {
                var body = new
                {
                    userName = userName,
                    Password = password,
                    clientApi = AppSession.Api,
                    //引入0.5-刚点完验证码输密码加一个是未授权设备验证码判断
                    checkCode = Core.Plugin.PluginContext.CheckCode,
                    Identifier = AppContext.Identifier,
                    Md5Identifier = AppContext.Md5Identifier,
                };
                result = WebClient<Result<LoginOutput>>.RestPost("account/login", request: body);

            }).AsyncWait(s =>
            {
                result.Message = s;
            });
            var resultdata = result.Data;
            if (resultdata != null)
            {
                var user = resultdata.user;
                //记住的是userName
                context.SetItem(Store.StoreKey.LoginInfo, $"{userName},{Hashing.MD5(password)}");
                WebClient<Result<string>>.Instance.ChangeTokenHeader(resultdata.token);
                AppSession.Account.Token = resultdata.token;
                AppSession.Account.UserName = userName;
                AppSession.Account.User = user;
                AppContext.UserInfo.BlankDesigner = resultdata.Listoutput.BlankDesigner;
                AppContext.UserInfo.CustomDesigner = resultdata.Listoutput.CustomDesigner;
                AppContext.UserInfo.ExperienceUrl = resultdata.ClientInfo == null ? "" : resultdata.ClientInfo.PhoneDesignerHelpEmailUrl;
                AppContext.ClientKefuGuideMsg = resultdata.ClientInfo == null ? "" : resultdata.ClientInfo.ClientKefuGuideMsg;
                AppContext.FixDataMsg = resultdata.ClientInfo == null ? "" : resultdata.ClientInfo.FixDataMsg;
                AppContext.MinGuideMsg = resultdata.ClientInfo == null ? "" : resultdata.ClientInfo.MinGuideMsg;
                AppContext.MaxGuideMsg = resultdata.ClientInfo == null ? "" : resultdata.ClientInfo.MaxGuideMsg;
                AppContext.BeizhuGuideMsg = resultdata.ClientInfo == null ? "" : resultdata.ClientInfo.BeizhuGuideMsg;
                AppContext.BuyQRMsg = resultdata.ClientInfo == null ? "" : resultdata.ClientInfo.BuyQRMsg;
                AppContext.GrantLicenceMsg = resultdata.ClientInfo == null ? "" : resultdata.ClientInfo.GrantLicenceMsg;
                AppContext.DeviceBindingMsg = resultdata.ClientInfo == null ? "" : resultdata.ClientInfo.DeviceBindingMsg;
                AppContext.OfflineMsg = resultdata.ClientInfo == null ? "" : resultdata.ClientInfo.OfflineMsg;
                AppContext.KefuPhone = resultdata.ClientInfo == null ? "" : resultdata.ClientInfo.PhoneDesignerHelpPhone;
                AppContext.PhoneDesignerQqGroup = resultdata.ClientInfo == null ? "" : resultdata.ClientInfo.PhoneDesignerHelpQQ;

                AppContext.KefuWorkingGuidePageImg = resultdata.ClientInfo == null ? "" : resultdata.ClientInfo.KefuWorkingGuidePageImg;
                AppContext.ClientKefuGuideMsg = resultdata.ClientInfo == null ? "" : resultdata.ClientInfo.ClientKefuGuideMsg;

                AppContext.PhoneDesignerQqGroup = resultdata.ClientInfo == null ? "" : resultdata.ClientInfo.PhoneDesignerHelpQQ;

                AppContext.KefuWorkingGuidePage = resultdata.ClientInfo == null ? "" : resultdata.ClientInfo.KefuWorkingGuidePage;
                AppContext.NoAuthMsg = resultdata.ClientInfo == null ? "" : resultdata.ClientInfo.NoAuthMsg;
            }
            return result.Data != null;
        }

        public Result<LoginOutput> Login(LoginInput loginInput)
        {
            Config.Instance.Get(Engine.MenuXml);
            var result = new Result<LoginOutput>();
            Task.Current.Run(() =>
            {
                result = WebClient<Result<LoginOutput>>.RestPost("account/login/new", request: loginInput);


            }).AsyncWait(s =>
            {
                result.Message = s;
            });
            return result;
        }

        /// <summary>
        /// 验证此手机号是否已注册
        /// </summary>
        /// <param name="Mobile"></param>
        /// <returns></returns>
        public bool CheckMobileHasRegist(string Mobile)
        {

            var result = new Common.Model.Result<bool>();
            Task.Current.Run(() =>
            {
                var body = new
                {
                    mobile = Mobile

                };

                result = WebClient<Result<bool>>.
                    RestPost("account/regist/isregist/mobile", request: body);
            }).AsyncWait(s => result.Message = s);
            return result.Data;
        }

        /// <summary>
        /// 验证此Email是否已注册
        /// </summary>
        /// <param name="email"></param>
        /// <returns></returns>
        public bool CheckEmailHasRegist(string email)
        {

            var result = new Common.Model.Result<bool>();
            Task.Current.Run(() =>
            {
                var body = new
                {
                    email = email

                };

                result = WebClient<Result<bool>>.
                    RestPost("account/regist/isregist/email", request: body);
            }).AsyncWait(s => result.Message = s);
            return result.Data;
        }

        public bool AccountRegist(RegistInput input)
        {
            var result = new Common.Model.Result<bool>();
            Task.Current.Run(() =>
            {
                result = WebClient<Result<bool>>.
                RestPost("account/regist", request: input);
            })
            .AsyncWait(s => result.Message = s);
            if (result == null) return false;
            return result.Data;
        }

        public bool UpdatePassword(FindPwdInput findPwdInput)
        {
            var result = new Common.Model.Result<bool>();
            Task.Current.Run(() =>
            {
                result = WebClient<Result<bool>>.
                    RestPost("account/password/new", token: AppSession.Account.Token, request: findPwdInput);
            }).AsyncWait(s => result.Message = s);

            return result.Data;
        }

        public string GetCaptcha(CaptchaInput captchaInput)
        {
            var result = new Common.Model.Result<string>();
            Task.Current.Run(() =>
            {
                result = WebClient<Result<string>>.
                   RestPost("account/verification/get", request: captchaInput);
            }).AsyncWait(s => result.Message = s);

            return result.Data;
        }

        public string GetCaptchaEmail(CaptchaInput captchaInput)
        {
            var result = new Common.Model.Result<string>();
            Task.Current.Run(() =>
            {
                result = WebClient<Result<string>>.
                   RestPost("account/verification/get/email", request: captchaInput);
            }).AsyncWait(s => result.Message = s);
            return result.Data;
        }

        public List<Entity.City> GetProvince()
        {
            var result = new Common.Model.Result<List<Entity.City>>();
            Task.Current.Run(() =>
            {
                result = WebClient<Result<List<Entity.City>>>.
                   RestGet("project/province");
            }).AsyncWait(s => result.Message = s);
            return result.Data;
        }

        public List<Entity.Region> GetRegions()
        {
            var result = new Common.Model.Result<List<Entity.Region>>();
            Task.Current.Run(() =>
            {
                result = WebClient<Result<List<Entity.Region>>>.
                   RestGet("project/global");
            }).AsyncWait(s => result.Message = s);
            return result.Data;
        }

        public List<Entity.City> GetCity(string parent)
        {
            var result = new Common.Model.Result<List<Entity.City>>();
            Task.Current.Run(() =>
            {
                var body = new
                {
                    parent = parent,
                    type = 1
                };
                result = WebClient<Result<List<Entity.City>>>.
                   RestPost("project/city", request: body);
            }).AsyncWait(s => result.Message = s);
            return result.Data;
        }

        public List<Entity.City> GetCounty(string parent)
        {
            var result = new Common.Model.Result<List<Entity.City>>();
            Task.Current.Run(() =>
            {
                var body = new
                {
                    parent = parent,
                    type = 2
                };
                result = WebClient<Result<List<Entity.City>>>.
                   RestPost("project/city", request: body);
            }).AsyncWait(s => result.Message = s);
            return result.Data;
        }
        #endregion

    }
}
