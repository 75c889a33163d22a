// Data areas (J18, J19) against the cloud stand-in. Their list rows (CarDataView, UserDataView,
// PrintLogView, CommentData) hold WPF members Mono cannot lay out, so the lists, pickers and pagers
// are followed through the code; what runs here is a download opened in a design tab as the
// areas' commands open it (BaseDataViewModel.Open, ShowDesign) and the tab rules.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Business.Bll;
using Business.Entity;
using Business.Entity.Car;
using Business.Entity.print;
using Frame.Area.CarData.ViewModels;
using Tests.Business;
using Xunit;

namespace Tests.Frame
{
    [Collection("cloud")]
    public class DataAreaTests
    {
        const string Door = "PPP00000001,NAME door\r\nPP1P1)\r\nPP2 0,0\r\n1100,0\r\n1100,700\r\n0,700\r\nPP2\r\n";
        readonly CloudFixture f;

        public DataAreaTests(CloudFixture f) { this.f = f; f.SignIn(); }

        /// <summary>An area as its open commands use it; counts the tab changes it sees.</summary>
        class Area : BaseDataViewModel
        {
            public int Changes;
            public void OpenFiles(List<CarDataInfo> files, string title) => Open(files, title);
            public override void SelectModuleItemChange() => Changes++;
        }

        [Fact] // J19: a print record downloaded again opens in a tab of its own, once; closing it goes back to the list
        public void J19_PrintRecord_DownloadedAgain_OpensInATab()
        {
            f.Server.SetExpiry("demo", DateTime.Now.AddDays(30));
            var no = PrintBll.Instance.PrintSubmit(new printSubmitInput { area = 0.5m, brandName = "Beta", data = Convert.ToBase64String(Encoding.UTF8.GetBytes(Door)) });
            var id = Assert.Single(PrintBll.Instance.GetPrintData(new List<string> { no })).Id;
            var area = new Area();
            var list = area.ModuleItems.Single();
            area.OpenFiles(PrintBll.Instance.GetPrintDown(new List<string> { id }), "Beta door");
            var tab = area.SelectModuleItem;
            Assert.Equal(new[] { list, tab }, area.ModuleItems);
            Assert.Same(tab, area.ActivedModuleItem);
            Assert.Equal(1, area.Changes);
            var data = Assert.Single(tab.Datas);
            Assert.Equal(id, data.FlowId);
            Assert.Equal(Door, data.DataContent);
            area.CloseCanvaCmd.Execute(list);
            area.CloseCanvaCmd.Execute(tab);
            Assert.Equal(new[] { list }, area.ModuleItems);
            Assert.Same(list, area.SelectModuleItem);
            Assert.Null(area.ActivedModuleItem);
        }

        [Fact] // J18: a saved design opens; once deleted, opening it finds nothing and no tab opens
        public void J18_SavedDesign_OpenThenDeleted()
        {
            var saved = UserDataBll.Instance.UserDataAdd(new UserDataInput { title = "my door", data = Convert.ToBase64String(Encoding.UTF8.GetBytes(Door)) });
            var area = new Area();
            area.OpenFiles(UserDataBll.Instance.GetUserDataDownLoad(new List<string> { saved.Id }), saved.Title);
            Assert.Equal("my door", area.ActivedModuleItem.Title);
            Assert.True(UserDataBll.Instance.UserDataRemove(new[] { saved.Id }));
            area.OpenFiles(UserDataBll.Instance.GetUserDataDownLoad(new List<string> { saved.Id }), saved.Title);
            Assert.Equal(2, area.ModuleItems.Count);
        }
    }
}
