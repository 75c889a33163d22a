/*
 * Handles sign-in, session setup and account services. LoginWithUserNameAndPassword posts
 * credentials and, on success, fills shared state: the stored login info, the Authorization header
 * for later requests, AppSession.Account, the UserManage claims and many AppContext message
 * strings. Login, by contrast, only returns the raw Result. SignIn builds a ClaimsPrincipal from a
 * JWT and passes it to an object found by reflection. SetUserback and SetUser write the account as
 * JSON and the claims, DES-encrypted, into two files under AppContext.UserData. The remaining
 * methods are single requests for registration checks, password reset, captchas and region lists.
 */
using Business.Entity;
using Common;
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
using Common.UIFrame.Utils;
using Common.IO;
using Core.Plugin;
using Business.Entity.Login;
using Common.Security;
using Business.Entity.Customer;

namespace Business.Bll
{
    public class LoginBll
    {
        private static readonly LoginBll cache = new LoginBll();
        public static LoginBll Instance => cache;
        /// <summary>
        /// Claim type under which SignIn stores the raw token, so the token can be read back from
        /// the principal's claims.
        /// </summary>
        private const string ClaimTokenType = "_token";
        #region 身份认证
        /// <summary>
        /// 使用JWT登录
        /// </summary>
        /// <param name="token">JWT Token</param>
        /// <param name="principal">当前身份</param>
        public void SignIn(string token, IPrincipal principal = null)
        {
            // Resolves a type by name from the assembly that contains Tool. Passing true makes a
            // missing type throw instead of returning null.
            var si0 = typeof(Tool).Assembly.GetType("\u0043o\u006Dfort.Common\u002ESecurity\u002EAuthentication\u002ESignInManager", true);
            // Reads a static property of that type. If it is null or not an
            // INotifyPropertyChanged, the method returns without signing in.
            var si1 = si0.GetProperty("\u0049n\u0073t\u0061n\u0063\u0065").GetValue(null) as System.ComponentModel.INotifyPropertyChanged;
            if (si1 == null) return;
            if (string.IsNullOrWhiteSpace(token)) return;
            // The JwtSecurityToken constructor only parses the token, and a malformed string
            // throws here. Parsing happens even when a principal is passed in.
            var jwt = new JwtSecurityToken(token);
            // The authentication type comes from AppSession.Admin.Attr.Browser. A ClaimsIdentity
            // with a non-empty authentication type reports IsAuthenticated as true.
            var ci = new ClaimsIdentity(jwt.Claims, AppSession.Admin.Attr.Browser);
            ci.AddClaim(new Claim(ClaimTokenType, token));
            // Invokes a method by name on that instance, passing the given principal or, when none
            // is given, a new ClaimsPrincipal around the token identity.
            si1.GetType().GetMethod("\u0053\u0065\u0074\u0043\u0075\u0072\u0072\u0065\u006E\u0074\u0050\u0072\u0069\u006E\u0063\u0069\u0070\u0061\u006C").Invoke(si1, new object[] { principal ?? new ClaimsPrincipal(ci) });
        }
        //保存权限当地
        public static void SetUserback(string token, IEnumerable<Claim> claims)
        {

            var claimsStr = string.Empty;

            // Builds the claims as "type?value" pairs separated by single spaces. For example,
            // (sub, 42) and (role, admin) give "sub?42 role?admin".
            foreach (var item in claims)
            {
                // A claim type containing a space would break the space-separated format, so such
                // claims are skipped.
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
            // A fresh AccountData copies only selected profile fields from AppSession; unlike
            // SetUser, NickName is not copied here.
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
            // userdata.dat is rewritten on every call, before the empty-claims check below.
            FileWriter.Instance.Write(AppContext.UserData + "\\userdata.dat", JsonConvert.SerializeObject(account));
            // With no usable claims, userlogin.dat is left untouched, so any earlier file stays in
            // place.
            if (claimsStr.Length == 0)
            {
                return;
            }
            // Encrypted with DES using Encryption.Token256 as key and Encryption.Iv; reading it
            // back needs the same pair.
            FileWriter.Instance.Write(AppContext.UserData + "\\userlogin.dat", Encryption.DESEncrypt(claimsStr, Encryption.Token256, Encryption.Iv));

        }

        //保存权限当地
        public static void SetUser(string token, AppClaim claim)
        {
            // Wraps the single AppClaim type and value in a list so the same loop applies; the
            // result is always one "type?value" pair.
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
            // Always written here, because the single pair makes the string non-empty.
            FileWriter.Instance.Write(AppContext.UserData + "\\userlogin.dat", Encryption.DESEncrypt(claimsStr, Encryption.Token256, Encryption.Iv));

        }
        /// <summary>
        /// Sends a login reminder notification. It runs on the calling thread, outside
        /// Task.Current.Run, and its response is discarded.
        /// </summary>
        public void writelogin(Result<LoginOutput> result, string userName)
        {
            Apis.Wx_Push.Post<string>(new {
                clientName = AppContext.UserInfo.ClientName,
                userName = !String.IsNullOrWhiteSpace(userName) ? userName : (result.Data.user.Phone + result.Data.user.Email),
                content = $"尊敬的{AppContext.UserInfo.ClientName}代理商！上位机登录成功，请知晓!登录IP:{AppContext.Ip},登录时间:{AppContext.UserInfo.LoginTime},更多信息请登陆后台管理系统查看。",
                type = "reminder" });
        }

        /// <summary>
        /// 未授权设备验证码登录发送邮箱
        /// </summary>
        /// <returns></returns>
        public string UnauthorizedDeviceCodeRequestEmail(string userName, string password)
        {
            // Sends the plain user name and password to request an email verification code for an
            // unrecognized device.
            var obj = new
            {
                UserName = userName,
                password = password
            };
            var result = new Result<string>();
            Task.Current.Run(() =>
            {
                result = Apis.UnauthorizedDeviceCodeRequestEmail.
                Post<string>(obj);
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
                // Besides credentials, the body carries the plugin's current check code and both
                // device identifiers, so these must be set before logging in.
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
                result = Apis.Account_Login.Post<LoginOutput>(body);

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
                // Registers the bearer token in the shared request config, so requests made after
                // this point carry it.
                MyWebRequest.SetConfig(opt => opt.Pairs["Authorization"] = "Bearer " + resultdata.Token);
                AppSession.Account.Token = resultdata.Token;
                // Claims are read from the token payload, converted to AppClaimLine entries and
                // stored with the token through UserManage.
                UserManage.Instance.Set(resultdata.Token, new AppClaim { Lines = new JwtSecurityToken(resultdata.Token).Claims.Select(c => new AppClaimLine { Type = c.Type, Value = c.Value }).ToList() });
                AppSession.Account.UserName = userName;
                AppSession.Account.User = user;
                // Designer flags come from Listoutput. The ClientInfo strings that follow fall
                // back to "" when ClientInfo is absent.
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
            // The server code is passed back through errortype on success and failure alike, so
            // the caller can tell failure reasons apart.
            errortype = result.Code;
            // Success means only that the response carried data; no other flag or code is checked.
            return result.Data != null;
        }

        /// <summary>
        /// Sends a prepared LoginInput to the V2 endpoint and returns the whole Result. Unlike
        /// LoginWithUserNameAndPassword, it changes no session or header state.
        /// </summary>
        public Result<LoginOutput> Login(LoginInput loginInput)
        {
            var result = new Result<LoginOutput>();
            Task.Current.Run(() =>
            {
                result = Apis.Account_LoginV2.Post<LoginOutput>(loginInput);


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

                // Posts only the mobile field; CheckEmailHasRegist uses the same endpoint with an
                // email field instead.
                result = Apis.Account_IsExist.
                    Post<bool>(body);
            }).AsyncWait(s => result.Message = s);
            // A response without data leaves the bool at false, so false covers both "not
            // registered" and "no answer".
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

                // Same endpoint as CheckMobileHasRegist, distinguished only by sending email
                // instead of mobile.
                result = Apis.Account_IsExist.
                    Post<bool>(body);
            }).AsyncWait(s => result.Message = s);
            return result.Data;
        }

        public bool AccountRegist(RegistInput input)
        {
            var result = new Common.Model.Result<bool>();
            Task.Current.Run(() =>
            {
                result = Apis.Account_Regist.
                Post<bool>(input);
            })
            .AsyncWait(s => result.Message = s);
            // Checks for a null Result from Post before reading Data.
            if (result == null) return false;
            return result.Data;
        }

        public bool UpdatePassword(FindPwdInput findPwdInput)
        {
            var result = new Common.Model.Result<bool>();
            Task.Current.Run(() =>
            {
                result = Apis.Account_FindPwd.
                    Post<bool>(findPwdInput);
            }).AsyncWait(s => result.Message = s);

            return result.Data;
        }

        public string GetCaptcha(CaptchaInput captchaInput)
        {
            var result = new Common.Model.Result<string>();
            Task.Current.Run(() =>
            {
                // Sends an SMS captcha. GetCaptchaEmail takes the same CaptchaInput but posts to
                // the email endpoint.
                result = Apis.Captcha_SMS.
                   Post<string>(captchaInput);
            }).AsyncWait(s => result.Message = s);

            return result.Data;
        }

        public string GetCaptchaEmail(CaptchaInput captchaInput)
        {
            var result = new Common.Model.Result<string>();
            Task.Current.Run(() =>
            {
                result = Apis.Captcha_email.
                   Post<string>(captchaInput);
            }).AsyncWait(s => result.Message = s);
            return result.Data;
        }

        public List<Entity.City> GetProvince()
        {
            var result = new Common.Model.Result<List<Entity.City>>();
            Task.Current.Run(() =>
            {
                // The province list is fetched by GET with no arguments, while cities and counties
                // below are POSTs keyed by parent.
                result = Apis.GetProvince.
                   GetJson<List<Entity.City>>(null);
            }).AsyncWait(s => result.Message = s);
            return result.Data;
        }

        public List<Entity.Region> GetRegions()
        {
            var result = new Common.Model.Result<List<Entity.Region>>();
            Task.Current.Run(() =>
            {
                result = Apis.GetCountrys.
                   GetJson<List<Entity.Region>>(null);
            }).AsyncWait(s => result.Message = s);
            return result.Data;
        }

        public List<Entity.City> GetCity(string parent)
        {
            var result = new Common.Model.Result<List<Entity.City>>();
            Task.Current.Run(() =>
            {
                // type 1 asks for cities under the given parent; GetCounty sends type 2 to a
                // separate endpoint.
                var body = new
                {
                    parent = parent,
                    type = 1
                };
                result = Apis.GetCities.
                   Post<List<Entity.City>>(body);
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
                result = Apis.Getcounty.
                   Post<List<Entity.City>>(body);
            }).AsyncWait(s => result.Message = s);
            return result.Data;
        }
        #endregion

    }
}
