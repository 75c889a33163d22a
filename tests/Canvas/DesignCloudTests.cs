// The design screen's cloud dialogs through their view models as the screen and the data
// areas fill them, against the cloud stand-in: save to my data, comment and mark wrong, share a
// catalogue file or a saved design. The windows are WPF and are followed through the code.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Input;
using Business.Bll;
using Business.Entity;
using CanvasView.DataShare.ViewModel;
using CanvasView.ViewModel;
using Common;
using Common.Model;
using Common.UIFrame.Flow;
using Common.UIFrame.View;
using Tests.Business;
using Xunit;

namespace Tests.Canvas
{
    [Collection("cloud")]
    public class DesignCloudTests
    {
        const string Door = "PPP00000001,NAME door\r\nPP1P1)\r\nPP2 0,0\r\n1100,0\r\n1100,700\r\nPP2\r\n";
        static readonly string DoorB64 = Convert.ToBase64String(Encoding.UTF8.GetBytes(Door));
        readonly CloudFixture cloud;
        readonly List<string> shown = new List<string>();

        public DesignCloudTests(CloudFixture cloud)
        {
            this.cloud = cloud;
            cloud.SignIn();
            MessageService.Handler = (text, title, cancel) => { shown.Add(text); return true; };
        }

        /// <summary>
        /// Runs a dialog's command: true or false when it closed (false also for a close without
        /// result), null when it stayed open; a share closes from its worker, so it may be waited for.
        /// </summary>
        static bool? Run(ViewModelDefault vm, ICommand cmd, int wait = 0)
        {
            bool? result = null;
            var closed = false;
            Action<bool?> close = r => { result = r; closed = true; };
            vm.CloseRequested += close;
            cmd.Execute(null);
            SpinWait.SpinUntil(() => closed, wait);
            vm.CloseRequested -= close;
            return result ?? (closed ? false : (bool?)null);
        }

        // the canvas saved as a new design with the tab's car, then updated under its id; the
        // pattern comes back.
        [Fact]
        public void Save_AddThenUpdate()
        {
            var tab = new ModuleItemCarInfoEx { Brands = new CarSourceInfo { SerieId = "s1", YearBegin = "2020" } };
            var add = new SaveUserDataViewModel(3) { FileName = "door copy", ReMark = "left", Data = DoorB64, Area = 0.77, setting = "1100,700", ModuleItem = tab };
            Assert.True(Run(add, add.AddUserDataCmd));
            var id = add.SavedData.Id;
            var archive = cloud.Server.FindAccount("demo").Archives.Last();
            Assert.Equal(("s1", 2020, "left"), ((string)archive["serieId"], (int)archive["yearType"], (string)archive["remark"]));

            var edit = new SaveUserDataViewModel(3) { FileName = "door v2", Data = DoorB64, UserDataId = id, CanRun = true };
            Assert.True(Run(edit, edit.EditCmd));
            Assert.Equal(("door v2", id), (edit.SavedData.Title, edit.SavedData.Id));
            Assert.Equal(DoorB64, Assert.Single(UserDataBll.Instance.GetUserDataDownLoad(new List<string> { id })).data);
            Assert.Empty(shown);
        }

        // without a name the dialog stays open and asks for one; an update of no design is
        // refused and told (nothing saved).
        [Fact]
        public void Save_NoNameAndRefusedUpdate()
        {
            var vm = new SaveUserDataViewModel(3) { Data = DoorB64 };
            Assert.Null(Run(vm, vm.AddUserDataCmd));
            Assert.Null(vm.SavedData);
            vm.FileName = "door";
            Assert.True(Run(vm, vm.EditCmd));
            Assert.Null(vm.SavedData);
            Assert.Equal(2, shown.Count);
        }

        // a comment on the catalogue file, trimmed, with its grade; marking wrong needs print
        // numbers, and a refused one keeps the dialog open with the error shown.
        [Fact]
        public void Comment_SubmitAndPropose()
        {
            var vm = new CommentViewModel { CommentType = 0, Type = 2, Grade = 4, ucarid = "f-1001", Content = " fits well " };
            Assert.True(Run(vm, vm.SubmitCmd));
            var comment = cloud.Server.Comments.Last();
            Assert.Equal(("fits well", 4, "f-1001"), ((string)comment["content"], (int)comment["grade"], (string)comment["fileid"]));

            var wrong = new CommentViewModel { CommentType = 0, SourceType = 1, Content = "too short" };
            Assert.False(wrong.ProposeCmd.CanExecute(null));
            wrong.PrintNoList = new List<string> { "P-1" };
            Assert.True(wrong.ProposeCmd.CanExecute(null));
            Assert.Null(Run(wrong, wrong.ProposeCmd));
            Assert.Single(shown);
        }

        // a catalogue file ("series/file") shared as a user version from the car list; a file
        // the catalogue does not have is refused and the dialog stays open for another try.
        [Fact]
        public void Share_CatalogueFile()
        {
            DataShareViewModel Open(string file)
            {
                var vm = new DataShareViewModel((int)EnumCarDataSourceType.车型文件)
                {
                    CarFileIds = new List<string> { "s1/" + file },
                    ModuleItem = new ModuleItemCarInfoEx { Brands = new CarSourceInfo { SerieId = "s1", YearBegin = "2020" } }
                };
                vm.ViewLoaded();
                vm.YearSelected = new Node { Id = "2020" };
                return vm;
            }
            var count = cloud.Server.Shares.Count;
            var share = Open("f-1001");
            Assert.Equal(("s1", "f-1001"), (share.BrandSelected.Id, share.SourceId));
            Assert.False(Run(share, share.SaveCmd, 5000));
            Assert.Equal("Alpha A3 2020 Hood", (string)cloud.Server.Shares.Last()["title"]);

            var refused = Open("f-9");
            Assert.Null(Run(refused, refused.SaveCmd, 1000));
            Assert.True(SpinWait.SpinUntil(() => refused.CanEdit, 5000));
            Assert.Equal("发现重复记录", refused.WaitingWord);
            Assert.Equal(count + 1, cloud.Server.Shares.Count);
        }

        // a saved design shared from my data with the part it fits (the parts list).
        [Fact]
        public void Share_SavedDesignWithPart()
        {
            var saved = UserDataBll.Instance.UserDataAdd(new UserDataInput { title = "shared hood", data = DoorB64 });
            var vm = new DataShareViewModel((int)EnumCarDataSourceType.搜索结果文件)
            {
                CarModeIds = new List<string> { "m1" },
                ArchiveId = saved.Id,
                ModuleItem = new ModuleItemCarInfoEx { Archives = new CarSourceInfo { SerieName = "A3", ModelName = "Hatchback" } }
            };
            vm.ViewLoaded();
            Assert.Equal(("A3,Hatchback", "HOOD"), (vm.BrandSelected.Name, vm.PartSelected.code));
            vm.YearSelected = new Node { Id = "2020" };
            Assert.False(Run(vm, vm.SaveCmd, 5000));
            Assert.Equal("shared hood", (string)cloud.Server.Shares.Last()["title"]);
        }
    }
}
