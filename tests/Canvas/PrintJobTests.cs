// Cut a design on a cutter through the print window's view model as its window drives it:
// cutters from the cloud stand-in, the design's pattern text, a port, Print. The port is a FIFO
// read by the cutter stand-in (a pty's stand-in under Mono); the window, the canvas and the
// KPolygon families are followed through the code.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using Business.Bll;
using Common.Session;
using CanvasView;
using CanvasView.ViewModel;
using Common;
using Common.UIFrame.Flow;
using Tests.Business;
using Xunit;

namespace Tests.Canvas
{
    [Collection("cloud")]
    public class PrintJobTests : IDisposable
    {
        const string Design = "PPP00000001,NAME two\r\nPP1P1)\r\nPP2 0,0\r\n100,0\r\n100,50\r\n0,50\r\n0,0\r\nPP2\r\n" +
                              "PP1P1)\r\nPP2 200,0\r\n260,0\r\n230,60\r\n200,0\r\nPP2\r\n";
        readonly CloudFixture f;
        readonly List<string> shown = new List<string>();
        readonly string port = Path.GetTempFileName();

        public PrintJobTests(CloudFixture f)
        {
            this.f = f;
            f.SignIn();
            f.Server.SetExpiry("demo", DateTime.Now.AddDays(30));
            MessageService.Handler = (text, title, cancel) => { shown.Add(text); return true; };
        }

        public void Dispose() => File.Delete(port);

        SelectPrintWindowViewModel Started()
        {
            var vm = new SelectPrintWindowViewModel { SourceId = "f-2002", SourceType = 0 };
            vm.SetPath(new List<string> { "Alpha/door" });
            vm.Start();
            vm.Content = Design;
            vm.CornerEnable = false;
            return vm;
        }

        // once the customer's record is stored (UserInfoCache.LoadData at sign-in, whose
        // message box keeps it from loading under Mono), the print modes are the families the
        // tenant's switches allow.
        [Fact]
        public void PrintModes_FollowTheTenantOnceSignedIn()
        {
            SessionContext.Instance.CustomerInfoEntity = CustomerBll.Instance.GetCustomerInfo();
            Assert.Equal(new[] { "HPGL", "Summa", "Graphtec", "DMPL", "TENETH", "Saga", "Saga pad", "Gunner" }, SelectPrintWindowViewModel.PrintModes());
        }

        // the first cutter's settings (1016 dpi, 0.5 mm seal line) shape the plot text, which
        // reaches the cutter at the port; the print is recorded with the design and its car.
        [Fact]
        public void Print_ReachesTheCutterAndIsRecorded()
        {
            File.Delete(port);
            Process.Start("mkfifo", port).WaitForExit();
            using (var cutter = new Cutter.Cutter())
            {
                cutter.Read(port);
                var vm = Started();
                vm.Port = port;
                vm.Car = new CarSourceInfo { BrandName = "Alpha", SerieName = "Coupe", YearBegin = "2020", ModelName = "GT" };

                Assert.Equal("cut-1", vm.Cutter.id);
                Assert.True(vm.Print(), string.Join("|", shown));

                Assert.True(cutter.WaitFor(";PU;"));
                Assert.Equal("IN;PU8000,0;PD10400,0,9200,2400,8000,0,8020,0;PU0,0;PD4000,0,4000,2000,0,2000,0,0,20,0;PU;", cutter.Text());
                var node = Assert.Single(PrintBll.Instance.GetPrintData(new List<string> { vm.No }));
                Assert.Equal("Alpha Coupe GT", node.Name);
                Assert.Equal(Design, Encoding.UTF8.GetString(Convert.FromBase64String(Assert.Single(PrintBll.Instance.GetPrintDown(new List<string> { node.Id })).data)));
            }
        }

        // the print mode picks the family's builder, in strips of the step (mm at the
        // cutter's resolution); a part of the strips cuts only those.
        [Fact]
        public void Command_FamilyOfTheMode()
        {
            var vm = Started();
            vm.SealEnable = false;
            vm.Step = 100;
            var graphs = PltHelper3.GetGraphs(Design);

            Assert.Equal(new[] { 1, 2, 3 }, vm.Pages);
            vm.Mode = SelectPrintWindowViewModel.Teneth;
            Assert.Equal(3, vm.Command(graphs).Split(new[] { ";:H A L0 ECN U U0,0;" }, StringSplitOptions.RemoveEmptyEntries).Length);
            vm.Mode = SelectPrintWindowViewModel.SagaPad;
            var pad = vm.Command(graphs);
            Assert.StartsWith("IN;PU0,0;PD4000,0;PU4000,2000;PD0,2000,0,0;", pad);
            Assert.EndsWith(";PU0,0;PD2400,0,1200,2400,0,0;PU;", pad);
            vm.Mode = SelectPrintWindowViewModel.Gunner;
            vm.PageStart = 3;
            Assert.Single(vm.Command(graphs).Split('\n'), l => l.TrimEnd('\r').EndsWith("YS"));
        }

        // an expired account is refused by the quota check: nothing is cut or recorded.
        [Fact]
        public void Print_RefusedQuota_CutsNothing()
        {
            var vm = Started();
            vm.Port = port;
            f.Server.SetExpiry("demo", DateTime.Now.AddDays(-1));

            Assert.False(vm.Print());
            Assert.Empty(File.ReadAllBytes(port));
            Assert.Null(vm.No);
            Assert.Equal(CanvasView.LangRD.R_CanvasView("print_Quota"), shown.Last());
        }

        // strips chosen that hold no outline (the gap between the two at 50 mm strips) send
        // nothing and record nothing.
        [Fact]
        public void Print_EmptyStrips_CutsNothing()
        {
            var vm = Started();
            vm.Port = port;
            vm.Mode = SelectPrintWindowViewModel.Gunner;
            vm.Step = 50;
            vm.PageStart = vm.PageEnd = 4;

            Assert.False(vm.Print());
            Assert.Empty(File.ReadAllBytes(port));
            Assert.Null(vm.No);
            Assert.Equal(CanvasView.LangRD.R_CanvasView("print_NoStrip"), shown.Last());
        }

        // a port that cannot be written is reported and the print is not recorded.
        [Fact]
        public void Print_PortMissing_NotRecorded()
        {
            var vm = Started();
            vm.Port = port + ".gone";

            Assert.False(vm.Print());
            Assert.Null(vm.No);
            Assert.StartsWith(CanvasView.LangRD.R_CanvasView("print_PortFailed") + ": ", shown.Last());
        }

        // the port check stays in force: a running program whose name marks a capture
        // printer (XPS) stops the cut before the port is written.
        [Fact]
        public void Print_CaptureProgramRunning_Refused()
        {
            var program = Path.Combine(Path.GetTempPath(), "XPS-Writer");
            File.Copy("/bin/sleep", program, true);
            Process.Start("chmod", "+x " + program).WaitForExit();
            using (var capture = Process.Start(program, "30"))
                try
                {
                    var vm = Started();
                    vm.Port = port;

                    Assert.False(vm.Print());
                    Assert.Empty(File.ReadAllBytes(port));
                    Assert.StartsWith(CanvasView.LangRD.R_CanvasView("Port_Occupied") + ": XPS-Writer", shown.Last());
                }
                finally { capture.Kill(); capture.WaitForExit(); File.Delete(program); }
        }
    }
}
