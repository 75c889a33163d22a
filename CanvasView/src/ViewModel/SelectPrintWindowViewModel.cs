/*
 * The print window's view model (SelectPrintWindow, Mark): cuts the design on a cutter. Start lists
 * the cutters (PrintBll.PrintDeviceQuery; a cutter's configure sets resolution, seal line and
 * corner knife), the ports (USB printers, and COM ports where the tenant allows COM printers, from
 * PrintService; the CutterPort setting adds more, ';'-separated) and reads the design from the
 * canvas as pattern text (mm). The print modes are the cutter families: HPGL plot text, the
 * per-outline Summa, Graphtec and DMPL text of KPolygon, and, as the tenant switches allow, the
 * TENETH, Saga and Gunner strip providers. Print checks the port (PortSecurityChecker) and the
 * quota for the design's area in m² (PrintBll.CheckPrint), builds the chosen family's text (plot
 * text at ResX/ResY dpi in strips of Step mm, seal line and corner knife compensated by
 * LYKZHelper), writes it to the port and records the print (PrintBll.PrintSubmitV3).
 */
using Business;
using Business.Bll;
using Business.Cache;
using Business.Entity;
using Business.Entity.print;
using CanvasView.Shape3D;
using CanvasView.ViewModel.Service;
using Common;
using Common.UIFrame.View;
using Core.Kernel;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace CanvasView.ViewModel
{
    public class SelectPrintWindowViewModel : ViewModelDefault
    {
        public const string Hpgl = "HPGL", Summa = "Summa", Graphtec = "Graphtec", Dmpl = "DMPL",
            Teneth = "TENETH", Saga = "Saga", SagaPad = "Saga pad", Gunner = "Gunner";

        private List<PrintView> cutters = new List<PrintView>();
        private PrintView cutter;
        private List<string> ports = new List<string>();
        private string port, mode = Hpgl, content, resX = "1016", resY = "1016", sealSize = "0", knifeOffset = "0";
        private int step, pageStart = 1, pageEnd = 1;
        private List<int> pages = new List<int> { 1 };
        private bool returnZero, sealEnable, cornerEnable;

        /// <summary>
        /// The print modes the tenant's switches allow.
        /// </summary>
        public static List<string> PrintModes()
        {
            var modes = new List<string> { Hpgl, Summa, Graphtec, Dmpl };
            if (CustomerInfoCache.Instance.TenethCut == 1) modes.Add(Teneth);
            if (CustomerInfoCache.Instance.SagaCut == 1) modes.AddRange(new[] { Saga, SagaPad });
            if (CustomerInfoCache.Instance.ClientInfo?.GunnerPrinter == 1) modes.Add(Gunner);
            return modes;
        }

        /// <summary>
        /// The window showing this view model (a SelectPrintWindow); null when there is none.
        /// </summary>
        public object Mark { get; set; }
        public string SourceId { get; set; }
        public string SourceNo { get; set; }
        public int SourceType { get; set; }
        /// <summary>
        /// 车型文件 ids of the design (recorded with the print)
        /// </summary>
        public ObservableCollection<string> Files { get; } = new ObservableCollection<string>();
        /// <summary>
        /// The car of the design's tab (recorded with the print); none for a blank design.
        /// </summary>
        public Common.UIFrame.Flow.CarSourceInfo Car { get; set; }
        /// <summary>
        /// The number of the last print recorded.
        /// </summary>
        public string No { get; private set; }

        /// <summary>
        /// The design as pattern text (mm).
        /// </summary>
        public string Content { get => content; set { content = value; Paginate(); } }
        public List<PrintView> Cutters { get => cutters; set { cutters = value; RaisePropertyChanged(() => Cutters); } }
        public PrintView Cutter
        {
            get => cutter;
            set
            {
                cutter = value;
                RaisePropertyChanged(() => Cutter);
                var c = value?.ConfigureInfo;
                if (c == null) return;
                if (c.dpix > 0) ResX = c.dpix.ToString(CultureInfo.InvariantCulture);
                if (c.dpiy > 0) ResY = c.dpiy.ToString(CultureInfo.InvariantCulture);
                SealEnable = c.sealEnable;
                SealSize = c.SealSize.ToString(CultureInfo.InvariantCulture);
                CornerEnable = c.cornerEnable;
                KnifeOffset = c.corner.ToString(CultureInfo.InvariantCulture);
            }
        }
        public List<string> Ports { get => ports; set { ports = value; RaisePropertyChanged(() => Ports); } }
        public string Port { get => port; set { port = value; RaisePropertyChanged(() => Port); } }
        public string Mode { get => mode; set { mode = value; RaisePropertyChanged(() => Mode); } }
        /// <summary>
        /// 分切步长（毫米），0 为不分切
        /// </summary>
        public List<int> Steps { get; } = new List<int> { 0, 500, 1000, 1500, 2000 };
        public int Step
        {
            get => step;
            set
            {
                step = value;
                RaisePropertyChanged(() => Step);
                Paginate();
                if (Mark != null) SelectPrintCanvas.DrawStrips(Mark, step);
            }
        }
        /// <summary>
        /// The strips (1..) and the first and last to cut.
        /// </summary>
        public List<int> Pages { get => pages; set { pages = value; RaisePropertyChanged(() => Pages); } }
        public int PageStart { get => pageStart; set { pageStart = value; RaisePropertyChanged(() => PageStart); } }
        public int PageEnd { get => pageEnd; set { pageEnd = value; RaisePropertyChanged(() => PageEnd); } }
        public bool ReturnZero { get => returnZero; set { returnZero = value; RaisePropertyChanged(() => ReturnZero); } }
        public string ResX { get => resX; set { resX = value; RaisePropertyChanged(() => ResX); } }
        public string ResY { get => resY; set { resY = value; RaisePropertyChanged(() => ResY); } }
        public bool SealEnable { get => sealEnable; set { sealEnable = value; RaisePropertyChanged(() => SealEnable); } }
        public string SealSize { get => sealSize; set { sealSize = value; RaisePropertyChanged(() => SealSize); } }
        public bool CornerEnable { get => cornerEnable; set { cornerEnable = value; RaisePropertyChanged(() => CornerEnable); } }
        public string KnifeOffset { get => knifeOffset; set { knifeOffset = value; RaisePropertyChanged(() => KnifeOffset); } }

        /// <summary>
        /// The design's 车型文件 ids.
        /// </summary>
        public void SetPath(List<string> files)
        {
            Files.Clear();
            (files ?? new List<string>()).ForEach(Files.Add);
        }

        /// <summary>
        /// Lists the cutters and ports (the first of each chosen) and reads the design.
        /// </summary>
        public void Start()
        {
            Cutters = PrintBll.Instance.PrintDeviceQuery(new PrinterQueryInput { Devices = new List<Device>() }) ?? new List<PrintView>();
            Cutter = Cutters.FirstOrDefault();
            var found = new List<string>();
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                var service = new PrintService();
                if (service.GetUsbPrinters()) found.AddRange(service.usbNameAndPath.Values);
                if (CustomerInfoCache.Instance.ComPrinter == 1) found.AddRange(service.GetComPortNames());
            }
            found.AddRange((CustomConfigurationManager.AppSettings["CutterPort"] ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries));
            Ports = found.Distinct().ToList();
            Port = Ports.FirstOrDefault();
            if (Mark != null) Content = SelectPrintCanvas.Read(Mark);
        }

        /// <summary>
        /// Cuts the design; false (with a message) when it is refused or fails.
        /// </summary>
        public bool Print()
        {
            if (Cutter == null || string.IsNullOrWhiteSpace(Port) || string.IsNullOrWhiteSpace(Content))
                return Tip("print_Choose");
            var hit = PortSecurityChecker.Detect(Port);
            if (hit != null)
                return Tip(hit.Type, hit.Name);
            var graphs = PltHelper3.GetGraphs(Content);
            if (graphs.Count == 0)
                return Tip("canvasview85");
            var area = Math.Round((decimal)(graphs.Max(g => g.Max(p => p.X)) * graphs.Max(g => g.Max(p => p.Y)) / 1e6), 4);
            string accountId = UserManage.Instance.UserId.ToString(), customerId = UserManage.Instance.CustomerId.ToString();
            if (!PrintBll.Instance.CheckPrint(new printcheckInput { accountId = accountId, customerId = customerId, area = area }))
                return Tip("print_Quota");
            var text = Command(graphs);
            if (string.IsNullOrEmpty(text))
                return Tip("print_NoStrip");
            try
            {
                new PrintService().Write(Port, Encoding.Default.GetBytes(text), CustomerInfoCache.Instance.CustomerInfoEntity?.CustomerClientInfo);
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is InvalidOperationException || ex is TimeoutException)
            {
                return Tip("print_PortFailed", ex.Message);
            }
            var output = PrintBll.Instance.PrintSubmitV3(new printSubmitInput
            {
                accountId = accountId,
                customerId = customerId,
                area = area,
                cutter = Cutter.id,
                setting = JsonConvert.SerializeObject(new Configure { local = true, dpix = (int)Num(ResX, 1016), dpiy = (int)Num(ResY, 1016), sealEnable = SealEnable, SealSize = Num(SealSize, 0), cornerEnable = CornerEnable, corner = Num(KnifeOffset, 0) }),
                data = Convert.ToBase64String(Encoding.UTF8.GetBytes(Content)),
                instruct = text,
                sourceType = SourceType,
                sourceId = SourceId,
                sourceNo = SourceNo,
                brandName = Car?.BrandName,
                serieName = Car?.SerieName,
                yearType = int.TryParse(Car?.YearBegin, out var year) ? year : 0,
                modeName = Car?.ModelName,
                CarFileIds = Files.ToArray()
            });
            if (output == null)
                return Tip("print_RecordFailed");
            No = output.No;
            MessageService.Show(LangRD.R_CanvasView("print_Done") + " " + No);
            return true;
        }

        /// <summary>
        /// The device text of the chosen mode for the outlines (mm, from the pattern text); empty
        /// when the strips chosen hold none of them.
        /// </summary>
        public string Command(List<PltGraph3> graphs)
        {
            double dpix = Num(ResX, 1016), dpiy = Num(ResY, 1016);
            int steps = (int)Math.Round(step * dpix / 25.4);
            var plt = new StringBuilder("IN;");
            foreach (var g in graphs.Where(g => g.Count > 0))
                plt.Append("PU").Append(Xy(g[0], dpix, dpiy)).Append(";PD").Append(string.Join(",", g.Skip(1).Select(p => Xy(p, dpix, dpiy)))).Append(";");
            plt.Append(returnZero ? "PU;PU0,0;" : "PU;");
            var text = plt.ToString();
            if (sealEnable || cornerEnable)
                text = LYKZHelper.PLTCompensate(text, (int)dpix, (int)dpiy, cornerEnable ? (float)Num(KnifeOffset, 0) : 0, sealEnable ? (float)Num(SealSize, 0) : 0) ?? text;
            bool part = pageStart > 1 || pageEnd < pages.Count;
            switch (mode)
            {
                case Teneth:
                    return part ? new TenethPrintProvider().Command(text, steps, 0, pageStart, pageEnd) : new TenethPrintProvider().Command(text, steps, 0);
                case Saga:
                case SagaPad:
                    var all = PltTool.GetPltGraph(text).SelectMany(g => g).ToList();
                    var rect = new System.Windows.Rect(new System.Windows.Point(all.Min(p => p.X), all.Min(p => p.Y)), new System.Windows.Point(all.Max(p => p.X), all.Max(p => p.Y)));
                    return mode == Saga ? CutHelper.SagaCut(text, steps, 0, 0, 0, 0, 0, rect, returnZero) : CutHelper.SagaPadCut(text, steps, 0, 0, 0, 0, 0, rect, returnZero);
                case Gunner:
                    var gunner = new GunnerPrintProvider();
                    var cut = PltTool.GetPltGraph(text);
                    var strips = part ? gunner.PageCut(cut, steps, pageStart, pageEnd) : gunner.Cut(cut, steps);
                    return strips.Count == 0 ? "" : gunner.Format(strips);
                case Summa:
                case Graphtec:
                case Dmpl:
                    return SelectPrintCanvas.OutlineCommand(Mark, mode);
                default:
                    return text;
            }
        }

        public void SaveImage()
        {
            var dialog = new Microsoft.Win32.SaveFileDialog { Filter = "PNG|*.png", FileName = "A4.png" };
            if (dialog.ShowDialog() == true)
                SelectPrintCanvas.SaveImage(Mark, dialog.FileName);
        }

        public void End()
        {
            Close();
        }

        /// <summary>
        /// The strip lines go off the canvas with the window.
        /// </summary>
        public override void ViewUnLoaded()
        {
            if (Mark != null) SelectPrintCanvas.ClearStrips(Mark);
        }

        /// <summary>
        /// The strips of the design at the chosen step: all of them to cut.
        /// </summary>
        private void Paginate()
        {
            var graphs = string.IsNullOrWhiteSpace(content) ? new List<PltGraph3>() : PltHelper3.GetGraphs(content);
            double width = graphs.Count == 0 ? 0 : graphs.Max(g => g.Max(p => p.X));
            int count = step > 0 ? (int)Math.Floor(width / step) + 1 : 1;
            Pages = Enumerable.Range(1, count).ToList();
            PageStart = 1;
            PageEnd = count;
        }

        private bool Tip(string key, string detail = null)
        {
            MessageService.Show(LangRD.R_CanvasView(key) + (detail == null ? "" : ": " + detail));
            return false;
        }

        private static string Xy(PltPoint3 p, double dpix, double dpiy)
        {
            return Math.Round(p.X * dpix / 25.4).ToString(CultureInfo.InvariantCulture) + "," + Math.Round(p.Y * dpiy / 25.4).ToString(CultureInfo.InvariantCulture);
        }

        private static double Num(string text, double unset)
        {
            double v;
            return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out v) && v > 0 ? v : unset;
        }

        /// <summary>
        /// Pattern text (as PltHelper3 reads it) of outlines in mm: a header, then "PP1P1)" and
        /// "PP2 x,y" ... "PP2" for each outline. A name, when given, follows "NAME " in the header.
        /// </summary>
        public static string PatternText(IEnumerable<IEnumerable<System.Windows.Point>> outlines, string name = null)
        {
            var text = new StringBuilder("PPP00000001,NAME" + (name == null ? "" : " " + name) + "\r\n");
            foreach (var o in outlines)
                text.Append("PP1P1)\r\nPP2 ").Append(string.Join("\r\n", o.Select(p => p.X.ToString(CultureInfo.InvariantCulture) + "," + p.Y.ToString(CultureInfo.InvariantCulture)))).Append("\r\nPP2\r\n");
            return text.ToString();
        }
    }
}
