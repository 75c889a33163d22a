// Home pages and settings through their view-models, as the shell opens them, against
// the cloud stand-in. The user info and coupon view-models hold Visibility fields, the
// payment window's data and the image viewer BitmapImage ones, which Mono cannot load:
// their Bll calls are tested in tests/Business and the rest is followed through the code.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using Business;
using Business.Cache;
using Common;
using Common.UIFrame.View;
using Core.Event.ToMain;
using Frame.Area.Home.ViewModel;
using Frame.Area.Setting.ViewModels;
using GalaSoft.MvvmLight.Messaging;
using LanguageResource;
using Tests.Business;
using Xunit;

namespace Tests.Frame
{
    [Collection("cloud")]
    public class HomeTests
    {
        readonly CloudFixture cloud;
        readonly List<string> shown = new List<string>();

        public HomeTests(CloudFixture cloud)
        {
            this.cloud = cloud;
            MessageService.Handler = (text, title, cancel) => { shown.Add(text); return true; };
        }

        static bool Until(Func<bool> done) => SpinWait.SpinUntil(done, 10000);

        // the first page of the points log; an account with no log resets the page to 0.
        [Fact]
        public void PointsLog_FirstPage_EmptyLogResetsThePage()
        {
            cloud.SignIn();
            var vm = new AccountLogListViewModel();
            Assert.Equal(cloud.Server.FindAccount("demo").Transactions.Count, vm.AccountLogList.Count);
            Assert.Equal(1, vm.TotalPageCount);
            Assert.Equal(1, vm.CurrentPage);
            cloud.SignIn("lost", cloud.Server.FindAccount("lost").Password);
            vm = new AccountLogListViewModel();
            Assert.Empty(vm.AccountLogList);
            Assert.Equal(0, vm.CurrentPage);
        }

        // the logs of the client's folder are zipped, sent, recorded under the zip's hash, and
        // the page goes back.
        [Fact]
        public void UploadLog_ZipsSendsAndRecordsTheLogs()
        {
            cloud.SignIn();
            var dir = UseLogFolder();
            try
            {
                LogHelper.Debug("cutter stopped");
                File.WriteAllText(Path.Combine(dir, "local.ini"), "[x]");
                var vm = new UpLoadLogViewModel { Message = "cut stops at 40%" };
                NavigationService.Current.Reset("home");
                NavigationService.Current.PushModal(vm);
                vm.OkCmd.Execute(null);
                Assert.True(Until(() => cloud.Server.Logs.ToArray().Any(l => (string)l["body"]["message"] == "cut stops at 40%")));
                var record = cloud.Server.Logs.ToArray().Last(l => (string)l["body"]["message"] == "cut stops at 40%");
                using (var zip = new ZipArchive(new MemoryStream(cloud.Server.Uploads["debugInfoEx_" + record["body"]["no"] + ".zip"])))
                    Assert.Equal(new[] { "Logs/" + DateTime.Now.ToString("yyyyMMdd") + ".log" }, zip.Entries.Select(e => e.FullName));
                Assert.True(Until(() => "home".Equals(NavigationService.Current.Page)));
            }
            finally
            {
                LogHelper.LogDirectory = savedLogs;
            }
        }

        // with no log nothing is sent; a refused upload stays on the page with its message.
        [Fact]
        public void UploadLog_NoLogOrRefusedUpload_StaysWithTheMessage()
        {
            UseLogFolder();
            try
            {
                var vm = new UpLoadLogViewModel { Message = "no log" };
                NavigationService.Current.Reset("home");
                NavigationService.Current.PushModal(vm);
                vm.OkCmd.Execute(null);
                Assert.Equal("没有选中要反馈的日志文件！", vm.Message);
                LogHelper.Debug("cutter stopped");
                LoginManageDataCache.LoginOut();
                var logs = cloud.Server.Logs.Count;
                vm.Message = "signed out";
                vm.OkCmd.Execute(null);
                Assert.True(Until(() => vm.Message == "FTP：上传文件失败，请重新上传！"));
                Assert.Same(vm, NavigationService.Current.Page);
                Assert.Equal(logs, cloud.Server.Logs.Count);
            }
            finally
            {
                LogHelper.LogDirectory = savedLogs;
                cloud.SignIn();
            }
        }

        // no print unit is refused; a saved choice is read back, the unit applied to the
        // program's settings and the new language sent to the shell.
        [Fact]
        public void Settings_SavedReadBackAndApplied()
        {
            cloud.SignIn();
            var vm = new IndexViewModel();
            Assert.Contains(vm.Inch, vm.InchSource); // opens with the account's unit chosen
            var language = vm.LanguageSource.First(l => l.Key != LanguageHelper.Culture.Name);
            vm.Language = language;
            vm.Inch = default(KeyValuePair<int, string>);
            vm.SaveCmd.Execute(null);
            Assert.Contains(LanguageHelper.GetString("PrintInVal"), shown);

            object sent = null;
            Messenger.Default.Register<ChildWindowToMainWindowEvent>(this, m => sent = m.Data);
            try
            {
                vm.Inch = vm.InchSource.First(i => i.Key == 2);
                vm.SaveCmd.Execute(null);
                Assert.True(Until(() => sent != null));
                Assert.Equal(language, sent.GetType().GetProperty("language").GetValue(sent));
            }
            finally
            {
                Messenger.Default.Unregister<ChildWindowToMainWindowEvent>(this);
            }
            var again = new IndexViewModel();
            Assert.Equal(language, again.Language);
            Assert.Equal(2, again.Inch.Key);
            // the unit is written to the program's appSettings, which SettingManage reads (Mono
            // refreshes that section only on the thread that saved it: read from the file here)
            Assert.Equal("2", System.Configuration.ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).AppSettings.Settings["INCH"].Value);
        }

        readonly string savedLogs = LogHelper.LogDirectory;

        /// <summary>A new, empty client folder whose Logs folder takes the log.</summary>
        string UseLogFolder()
        {
            var dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            LogHelper.LogDirectory = Path.Combine(dir, "Logs");
            return dir;
        }
    }
}
