/*
 * Record jobs through the Bll classes against the cloud API stand-in: cut check/submit/report
 * behind the expiry and area checks, print records, saved designs, sharing
 * a user version, comments, nesting behind the balance check, app detail.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Business;
using Business.Bll;
using Business.Entity;
using Business.Entity.Comment.input;
using Business.Entity.print;
using Business.Entity.UserVersionData;
using Business.Entity.VehiclePicture;
using Common.Model;
using Xunit;

namespace Tests.Business
{
    [Collection("cloud")]
    public class RecordJobTests
    {
        readonly CloudFixture f;
        /// <summary>
        /// Base64 of a pattern text: a door part drawn as a 1100 by 700 rectangle. The 700 is the
        /// length reported at 611 and the length expected from nesting at 666.
        /// </summary>
        static readonly string Door = Convert.ToBase64String(Encoding.UTF8.GetBytes("PPP00000001,NAME door\r\nPP1P1)\r\nPP2 0,0\r\n1100,0\r\n1100,700\r\n0,700\r\nPP2\r\n"));
        public RecordJobTests(CloudFixture f) { this.f = f; f.SignIn(); }

        [Fact]
        public void Cut_CheckedAgainstExpiryAndArea_ThenRecorded()
        {
            // An expiry in the past must make the check refuse. The expiry is then moved 30 days
            // ahead.
            f.Server.SetExpiry("demo", DateTime.Now.AddDays(-1));
            Assert.False(PrintBll.Instance.CheckPrint(new printcheckInput { area = 1 }));
            f.Server.SetExpiry("demo", DateTime.Now.AddDays(30));
            Assert.True(PrintBll.Instance.CheckPrint(new printcheckInput { area = 1 }));
            // Even with a valid expiry, an area of 10000 is refused, so the area check stands
            // apart from the expiry check.
            Assert.False(PrintBll.Instance.CheckPrint(new printcheckInput { area = 10000 }));
            var no = PrintBll.Instance.PrintSubmit(new printSubmitInput { area = 0.77m, brandName = "Alpha", partname = "Door", data = Door });
            Assert.True(PrintBll.Instance.PrintReport(new PrintReportInput { no = no, length = 700 }));
            // The record found by the submit number must be named by brand and part name joined by
            // a space.
            Assert.Equal("Alpha Door", Assert.Single(PrintBll.Instance.GetPrintData(new List<string> { no })).Name);
        }

        [Fact] // the list and detail read PrintLogView, which holds a BitmapImage: not loadable under Mono
        public void PrintRecords_FoundByNumberAndDownloadedAgain()
        {
            f.Server.SetExpiry("demo", DateTime.Now.AddDays(30));
            var no = PrintBll.Instance.PrintSubmit(new printSubmitInput { area = 0.5m, brandName = "Beta", data = Door });
            var node = Assert.Single(PrintBll.Instance.GetPrintData(new List<string> { no }));
            // The record is found by its number and downloaded again by its Id, and the data must
            // come back unchanged.
            Assert.Equal(Door, Assert.Single(PrintBll.Instance.GetPrintDown(new List<string> { node.Id })).data);
        }

        [Fact] // the paged list reads UserDataView, which holds a BitmapImage: looked up by number here
        public void SavedDesigns_AddModifyRemove()
        {
            var saved = UserDataBll.Instance.UserDataAdd(new UserDataInput { title = "my hood", area = 1.2, data = Door });
            Assert.Equal("my hood v2", UserDataBll.Instance.UserDataModify(new UserDataInput { id = saved.Id, title = "my hood v2" }).Title);
            // The lookup by number must show the new title.
            Assert.Equal("my hood v2", Assert.Single(UserDataBll.Instance.GetUserData(new List<string> { saved.No })).Name);
            Assert.Equal(Door, Assert.Single(UserDataBll.Instance.GetUserDataDownLoad(new List<string> { saved.Id })).data);
            Assert.True(UserDataBll.Instance.UserDataRemove(new[] { saved.Id }));
            // Once the design is removed, the same lookup finds nothing.
            Assert.Empty(UserDataBll.Instance.GetUserData(new List<string> { saved.No }));
        }

        [Fact] // the search list reads UserVersionData, which holds a BitmapImage: downloaded by md5 here
        public void ShareUserVersion_OthersDownloadOncePaid()
        {
            var saved = UserDataBll.Instance.UserDataAdd(new UserDataInput { title = "shared door", data = Door });
            var shared = UserVersionBll.Instance.UserVersionArchive(new UserVersionArchiveInput { archiveId = saved.Id });
            var ids = new AuditInput { ids = new[] { shared.id } };
            // Online is refused before audit and publish. The three steps must run in this order,
            // and && skips the rest once one step fails.
            Assert.False(UserVersionBll.Instance.EvveNorOnline(ids));
            Assert.True(UserVersionBll.Instance.EvveNorAudit(ids) && UserVersionBll.Instance.EvveNorPublish(ids) && UserVersionBll.Instance.EvveNorOnline(ids));
            // Switches the client's session to a second account, which must buy the shared version
            // before downloading it.
            f.SignIn("shop2", "shop2pass");
            var md5 = new List<string> { shared.md5 };
            // Unpaid, the download by md5 returns null. Marking the share's id paid makes it
            // return the pattern.
            Assert.Null(UserVersionBll.Instance.SeachEvveNorDataByDevice(md5));
            f.Server.MarkPaid("shop2", shared.id);
            Assert.Equal(Door, Assert.Single(UserVersionBll.Instance.SeachEvveNorDataByDevice(md5)).data);
        }

        [Fact] // the comment lists read CommentData, whose Visibility property crashes Mono: submit only
        public void Comment_SubmitNeedsATarget()
        {
            // Without a fileid, the submit answers the string "false".
            Assert.Equal("false", CommentBll.Instance.CommentFileSubmit(new CommentPrintInput { grade = 5, content = "no target" }));
            Assert.NotEqual("false", CommentBll.Instance.CommentFileSubmit(new CommentPrintInput { fileid = "f-2002", grade = 5, content = "fits well" }));
        }

        [Fact]
        public void Nesting_SubmitProgressResult()
        {
            f.Server.SetExpiry("demo", DateTime.Now.AddDays(-1));
            var input = new AlyTaskSubmitInput { Width = 1600, Gap = 10, Data = Door };
            // Nesting is refused while the account is expired.
            Assert.False(AlyTaskBll.Submit(input).Success);
            f.Server.SetExpiry("demo", DateTime.Now.AddDays(30));
            var task = AlyTaskBll.Submit(input).Data;
            // The task is expected to report itself finished on the first progress call.
            Assert.True(AlyTaskBll.Progress(task).Data.Over);
            Assert.Equal(700f, AlyTaskBll.Result(task).Data.Len);
        }

        [Fact] // app version (account view)
        public void AppDetail_LatestVersion()
        {
            Assert.Equal("3.2.1", DetailBll.Instance.GetDetail().version);
        }
    }
}
