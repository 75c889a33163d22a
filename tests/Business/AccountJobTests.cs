/*
 * Account jobs through the Business layer's own Bll classes against the cloud API stand-in:
 * sign-in, unauthorised device, registration, password reset, customer and
 * balance, coupons, points log, log upload, settings.
 */
using System;
using System.IO;
using System.Linq;
using Business;
using Business.Bll;
using Business.Cache;
using Business.Entity;
using Business.Entity.input;
using Business.Entity.Log;
using Common.Model;
using Xunit;

namespace Tests.Business
{
    /// <summary>
    /// Every test in the collection shares one CloudFixture and so one in-memory server: accounts,
    /// sessions, sent codes and coupon use carry over between tests. Each test therefore sets what
    /// it relies on itself (authorising a device, setting an expiry, signing in) instead of
    /// assuming a fresh server.
    /// </summary>
    [Collection("cloud")]
    public class AccountJobTests
    {
        readonly CloudFixture f;
        public AccountJobTests(CloudFixture f) => this.f = f;

        /// <summary>
        /// The wrong password must be refused with code "21" before the right one signs in, so the
        /// refusal is checked against an account the device is allowed to use.
        /// </summary>
        [Fact]
        public void LogIn_RefusesWrongPassword_ThenSignsIn()
        {
            // AuthoriseDevice adds this machine's identifier to the account's devices under the
            // server's lock. Without it the sign-in could fail for the device rather than the
            // password, as the next test shows with code "30".
            f.Server.AuthoriseDevice("demo", global::Business.AppContext.Identifier);
            var error = "";
            Assert.False(LoginBll.Instance.LoginWithUserNameAndPassword("demo", "wrong", ref error));
            Assert.Equal("21", error);
            Assert.True(LoginBll.Instance.LoginWithUserNameAndPassword("demo", "demo123", ref error));
            // The server's NewToken joins three Base64Url parts (header, claims, HMAC signature)
            // with dots, so a real session token splits into exactly 3 pieces.
            Assert.Equal(3, AppSession.Account.Token.Split('.').Length);
            Assert.Equal("demo@example.com", AppSession.Account.User.Email);
            // the token's UserId and CustomerId claims are the identity coupons and prints send
            Assert.Equal(f.Server.FindAccount("demo").CustomerId, UserManage.Instance.CustomerId);
            Assert.Equal(UserManage.Instance.CustomerId, ApplicationCache.User.CustomerId);
        }

        [Fact]
        public void UnauthorisedDevice_LogsInWithTheEmailedCode()
        {
            // This clears the shared account's devices, so shop2 stays unauthorised here until the
            // emailed code is used.
            f.Server.FindAccount("shop2").Devices.Clear();
            var error = "";
            Assert.False(LoginBll.Instance.LoginWithUserNameAndPassword("shop2", "shop2pass", ref error));
            Assert.Equal("30", error);
            // The call returns the address the code went to, and the server records that code in
            // SentCodes, which LastCode reads back.
            Assert.Equal("shop2@example.com", LoginBll.Instance.UnauthorizedDeviceCodeRequestEmail("shop2", "shop2pass"));
            // The code is reset to null in the finally block so that later sign-ins in the shared
            // collection don't carry it over.
            Core.Plugin.PluginContext.CheckCode = f.Server.LastCode("shop2@example.com");
            try { Assert.True(LoginBll.Instance.LoginWithUserNameAndPassword("shop2", "shop2pass", ref error), error); }
            finally { Core.Plugin.PluginContext.CheckCode = null; }
        }

        [Fact] // an account registered by phone (no e-mail) gets the device code on its phone
        public void UnauthorisedDevice_PhoneOnlyAccountGetsTheCodeByPhone()
        {
            const string mobile = "13900000077";
            LoginBll.Instance.GetCaptcha(new CaptchaInput { To = mobile });
            // LastCode returns the last code GetCaptcha sent to this number, so it must be read
            // after that call and before any other code goes to the same number.
            Assert.True(LoginBll.Instance.AccountRegist(new RegistInput { Mobile = mobile, Password = "phone1", Code = f.Server.LastCode(mobile) }));
            Assert.Equal(mobile, LoginBll.Instance.UnauthorizedDeviceCodeRequestEmail(mobile, "phone1"));
            Core.Plugin.PluginContext.CheckCode = f.Server.LastCode(mobile);
            var error = "";
            try { Assert.True(LoginBll.Instance.LoginWithUserNameAndPassword(mobile, "phone1", ref error), error); }
            finally { Core.Plugin.PluginContext.CheckCode = null; }
        }

        [Fact]
        public void Register_ByEmailWithCodeRegionAndCoupon()
        {
            const string email = "new.shop@example.com";
            // The address must be unregistered at the start; the check at the end proves the
            // registration stored it.
            Assert.False(LoginBll.Instance.CheckEmailHasRegist(email));
            Assert.Contains(LoginBll.Instance.GetRegions(), r => r.Code == "CN");
            var city = LoginBll.Instance.GetCity(LoginBll.Instance.GetProvince().First().Code).First();
            // Before registration, CP1003 checks as valid, with Data 10 and a non-empty message.
            var check = BusinessBll.Check("CP1003");
            Assert.Equal(10, check.Data);
            Assert.NotEmpty(check.Msg); // the register panel shows it as the tip
            LoginBll.Instance.GetCaptchaEmail(new CaptchaInput { To = email });
            var input = new RegistInput { Email = email, Password = "secret1", Region = city.Code, CouponCode = "CP1003", CouponSecret = "S3CR3", Code = "000000" };
            // The fixed "000000" code is expected to be refused. Only the code read from the
            // server's mailbox completes the registration.
            Assert.False(LoginBll.Instance.AccountRegist(input));
            input.Code = f.Server.LastCode(email);
            Assert.True(LoginBll.Instance.AccountRegist(input));
            Assert.True(LoginBll.Instance.CheckEmailHasRegist(email));
            // Registering with the coupon uses it up, so a second check of CP1003 fails.
            Assert.False(BusinessBll.Check("CP1003").Success);
        }

        [Fact]
        public void ResetPassword_ByPhoneCode()
        {
            LoginBll.Instance.GetCaptcha(new CaptchaInput { To = "13800000003" });
            var input = new FindPwdInput { Mobile = "13800000003", Code = f.Server.LastCode("13800000003"), Password = "remembered" };
            Assert.True(LoginBll.Instance.UpdatePassword(input));
            Assert.False(LoginBll.Instance.UpdatePassword(input)); // a code is used once
            // Signing in with the new password shows that the reset took effect on the server's
            // account.
            f.SignIn("lost", "remembered");
        }

        [Fact]
        public void CustomerInfoBalanceAndTenant()
        {
            f.SignIn();
            var customer = CustomerBll.Instance.GetCustomerInfo();
            Assert.Equal("Demo Film Studio", customer.name);
            Assert.True(File.Exists(customer.CoverImagePath));
            Assert.Equal(2, TenantBll.Instance.GetInfo().Regist);
            // AccountBll.GetAccountBalance needs PresentationFramework (message box), absent under Mono:
            // the balance's expiry is read through the customer record here.
            f.Server.SetExpiry("demo", new DateTime(2024, 12, 31));
            // An expiry set in the past makes the customer record report IsExpire.
            Assert.True(CustomerBll.Instance.GetCustomerInfo().IsExpire);
        }

        [Fact]
        public void Coupon_RechargesOnceAndExtendsTheBalance()
        {
            f.SignIn();
            // The expiry is set to yesterday, so IsExpire can only turn false if the coupon
            // extends the balance.
            f.Server.SetExpiry("demo", DateTime.Now.AddDays(-1));
            var coupon = new RechargeCouponInput { No = "CP1002", Secret = "S3CR2" };
            // A wrong secret is refused without using up the coupon, since the real secret then
            // succeeds.
            Assert.False(BusinessBll.Submit(new RechargeCouponInput { No = "CP1002", Secret = "bad" }).Success);
            Assert.True(BusinessBll.Submit(coupon).Success);
            Assert.True(BusinessBll.CustomerUsed("CP1002").Data);
            Assert.False(BusinessBll.Submit(coupon).Success);
            Assert.False(CustomerBll.Instance.GetCustomerInfo().IsExpire);
        }

        [Fact]
        public void PointsLog_PagedWithStyleTags()
        {
            f.SignIn();
            // Page 1 with size 10 takes the first ten matches. The "opening" key is expected to
            // leave exactly one entry, tagged "A" with an area change of 50.
            var page = AccountBll.Instance.GetAccountTransactionList(new Querying<TransactionQuery> { Page = 1, Size = 10, Query = new TransactionQuery { key = "opening" } });
            var entry = Assert.Single(page.Data);
            Assert.Equal("A", entry.StyleTag);
            Assert.Equal(50m, entry.AreaChange);
            // The February to December 2024 range is expected to hold only the print transaction.
            var range = new TransactionQuery { start = new DateTime(2024, 2, 1), end = new DateTime(2024, 12, 31) };
            Assert.Equal("print P2024030100001", Assert.Single(AccountBll.Instance.GetAccountTransactionList(new Querying<TransactionQuery> { Page = 1, Size = 10, Query = range }).Data).descript);
        }

        [Fact]
        public void UploadLog()
        {
            f.SignIn();
            Assert.True(LogBll.Instance.UpLoadLog(new LogInput { UserName = "demo", message = "cut stopped" }));
            // Logs is the server's list of uploaded logs, and the newest entry holds the posted
            // message under body.
            Assert.Equal("cut stopped", (string)f.Server.Logs.Last()["body"]["message"]);
        }

        [Fact]
        public void Settings_SaveInchAndReadItBack()
        {
            // Signing out leaves no session token, so the save call is refused.
            LoginManageDataCache.LoginOut();
            Assert.False(BasicApis.ConfigureSave(new ConfigureInput { Inch = 1 })); // behind sign-in
            f.SignIn();
            Assert.True(BasicApis.ConfigureSave(new ConfigureInput { Inch = 1 }));
            // The saved Inch is read back twice, through the configure info and through the tenant
            // settings.
            Assert.Equal(1, BasicApis.ConfigureInfo().Inch);
            Assert.Equal(1, BasicApis.SettingTenant().Configure.Inch);
        }
    }
}
