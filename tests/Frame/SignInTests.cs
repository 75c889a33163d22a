// Sign-in window against the cloud stand-in. LoginViewModel, RegistViewModel and
// AccountViewModel hold WPF fields (ImageSource, Visibility, BitmapImage) that Mono cannot load, so
// log in, register and device code are tested at LoginBll, the layer their commands
// call (tests/Business); the reset panel (ForgetViewModel) and the language service run here as
// the program joins them; the shell's module menu from the module list it is built from.
using System.Globalization;
using System.Collections.Generic;
using System.Linq;
using Business;
using Business.Bll;
using Business.Entity;
using Common.UIFrame.Flow;
using Frame.Area.Account.ViewModels;
using Frame.Service;
using LanguageResource;
using Tests.Business;
using Xunit;

namespace Tests.Frame
{
    [Collection("cloud")]
    public class SignInTests
    {
        readonly CloudFixture cloud;

        public SignInTests(CloudFixture cloud)
        {
            this.cloud = cloud;
        }

        // the e-mail reset panel gets a code to the address; a wrong code leaves the password as it was.
        [Fact]
        public void Reset_ByEmail()
        {
            var vm = new ForgetViewModel();
            vm.EmailLoad("shop2@example.com");
            vm.CaptchCommand.Execute(null);
            var sent = cloud.Server.LastCode("shop2@example.com");
            Assert.NotNull(sent);
            vm.Code = sent + "9";
            vm.Password = vm.Password2 = "87654321";
            vm.FindPwdCommand.Execute(null);
            Assert.Equal("shop2pass", cloud.Server.FindAccount("shop2").Password);
            Assert.True(LoginBll.Instance.UpdatePassword(new FindPwdInput { Email = "shop2@example.com", Code = sent, Password = "shop2pass" }));
        }

        // switching the language switches the screen texts.
        [Fact]
        public void Language_Switch()
        {
            var culture = new ChangeCultureServer();
            culture.ChangeCulture(new CultureInfo("en-US"));
            Assert.Equal("Log in", LanguageHelper.GetString("_Login"));
            culture.ChangeCulture(new CultureInfo("zh-CN"));
            Assert.Equal("登录", LanguageHelper.GetString("_Login"));
        }

        // the shell keeps one menu entry per ParameterConvert, one per area, each shown in the language in use.
        [Fact]
        public void ModuleMenu_OneEntryPerAreaInTheLanguage()
        {
            cloud.SignIn();
            // UserInfoCache.LoadData's call (its failure message box needs PresentationFramework)
            var items = Apis.BAS_Resource.GetJson<List<ModuleItemEx>>(null).Data;
            Assert.Equal(new[] { "Home", "CarData", "UserData", "PrintData" }, items.Select(i => i.ParameterConvert));
            Assert.Equal(items.Select(i => i.ModuleName), items.Select(i => i.ParameterConvert));
            new ChangeCultureServer().ChangeCulture(new CultureInfo("zh-CN"));
            Assert.Equal("车型数据", LanguageHelper.GetString(items[1].ToString()));
        }
    }
}
