// Design screen. DesignUserCtrl, DesignViewModel and the dialog windows hold KPolygon and
// WPF members that Mono cannot load, so the setting dialogs run here through their view models the
// way the screen's handlers drive them (values in, confirm, the value read back), and the screen's
// texts through its lookup; drawing and editing on the canvas are followed through the code.
using System;
using System.Globalization;
using System.Windows.Input;
using CanvasView.ViewModel;
using Common.UIFrame.View;
using LanguageResource;
using Xunit;

namespace Tests.Canvas
{
    public class DesignScreenTests
    {
        /// <summary>
        /// Runs a dialog's confirm: the result it closed with, or null when it stayed open.
        /// </summary>
        static bool? Confirm(ViewModelDefault vm, ICommand cmd)
        {
            bool? result = null;
            Action<bool?> closed = r => result = r;
            vm.CloseRequested += closed;
            cmd.Execute(null);
            vm.CloseRequested -= closed;
            return result;
        }

        // rectangle size with the ratio locked: a typed side stays as typed and the ratio
        // (height/width) follows it, either side; a new ratio keeps the shorter side.
        [Fact]
        public void RectSize_RatioFollowsEitherSide()
        {
            var vm = new SettingRectSizeViewModel { ReloadWidth = 40, ReloadHeight = 10 };
            vm.SetValue(40, 10);
            vm.Ratio = 0.25;
            vm.IsRatio = true;

            vm.HeightStr = "20";
            Assert.Equal(("40", "20"), (vm.WidthStr, vm.HeightStr));
            Assert.Equal(0.5, vm.Ratio, 6);

            vm.WidthStr = "80";
            Assert.Equal(("80", "20"), (vm.WidthStr, vm.HeightStr));
            Assert.Equal(0.25, vm.Ratio, 6);

            vm.Ratio = 1;
            Assert.Equal(("20", "20"), (vm.WidthStr, vm.HeightStr));
        }

        // confirm closes the size dialog with OK only for two positive sizes; reload puts back
        // the size it opened with.
        [Fact]
        public void RectSize_ConfirmAndReload()
        {
            var vm = new SettingRectSizeViewModel { ReloadWidth = 40, ReloadHeight = 10 };
            vm.SetValue(40, 10);
            vm.WidthStr = "x";
            Assert.Null(Confirm(vm, vm.ConfirmCmd));
            vm.HeightStr = "0";
            vm.WidthStr = "5";
            Assert.Null(Confirm(vm, vm.ConfirmCmd));

            vm.ReloadDataCmd.Execute(null);
            Assert.True(Confirm(vm, vm.ConfirmCmd));
            Assert.Equal((40.0, 10.0), (vm.GetWidth(), vm.GetHeight()));
        }

        // the panel dialog keeps sizes above its maximum or not positive from the canvas.
        [Fact]
        public void Panel_Ranges()
        {
            var vm = new SettingPanelViewModel { MaxWidth = 5000, MaxHeigh = 5000 };
            vm.SetValue(6000, 1000);
            Assert.Null(Confirm(vm, vm.ConfirmCmd));
            vm.SetValue(1200, 0);
            Assert.Null(Confirm(vm, vm.ConfirmCmd));
            vm.SetValue(1520, 5000);
            Assert.True(Confirm(vm, vm.ConfirmCmd));
            Assert.Equal((1520.0, 5000.0), (vm.GetWidth(), vm.GetHeight()));
        }

        // the arc type picked is the one confirmed; a radius of 0 keeps the dialog open.
        [Fact]
        public void Arc_TypeAndRadius()
        {
            var vm = new SettingArcViewModel();
            var sector = vm.TypeOptions[1];
            vm.SelectedCmd.Execute(sector);
            Assert.Same(sector, vm.TypeSelected);
            Assert.False(vm.TypeOptions[0].Selected);

            vm.Radius = 0;
            Assert.Null(Confirm(vm, vm.ConfirmCmd));
            vm.Radius = 25;
            Assert.True(Confirm(vm, vm.ConfirmCmd));
        }
    }

    public class DesignSettingTests
    {
        // the screen's own settings (recent patterns, the view an open left) are written and
        // read back.
        [Fact]
        public void Settings_WrittenAndReadBack()
        {
            VMSettingVehicleInfo.FilePath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName());
            VMSettingInfo.vinfo.RecentFileList.Insert(0, "<>?door");
            VMSettingInfo.vinfo.CarSize = new System.Drawing.Size(110000, 70000);
            VMSettingInfo.vinfo.UserViews[0] = "0,0,1100,700";
            VMSettingVehicleInfo.writeFile();
            VMSettingInfo.vinfo = null;
            Assert.Equal("<>?door", VMSettingInfo.vinfo.RecentFileList[0]);
            Assert.Equal(70000, VMSettingInfo.vinfo.CarSize.Height);
            Assert.Equal("0,0,1100,700", VMSettingInfo.vinfo.UserViews[0]);
            System.IO.File.Delete(VMSettingVehicleInfo.FilePath);
        }
    }

    // the screen's texts come from its own language file, beside the Frame's, in the language
    // in use (the language tests switch it, so these run in their collection).
    [Collection("cloud")]
    public class DesignScreenTextTests
    {
        [Fact]
        public void ScreenTexts_FromTheCanvasFile()
        {
            LanguageHelper.Culture = new CultureInfo("en-US");
            Assert.Equal("Copy", CanvasView.LangRD.R_CanvasView("canvasview12"));
            Assert.Equal("Log in", LanguageHelper.GetString("_Login"));
            LanguageHelper.Culture = new CultureInfo("zh-CN");
            Assert.Equal("复制", CanvasView.LangRD.R_CanvasView("canvasview12"));
            Assert.Equal("折线", CanvasView.LangRD.R_CanvasView("canvasview39"));
        }
    }
}
