/*
 * The design screen's view model, DesignUserCtrl's DataContext. The outlines are KPolygons on the
 * canvas CanvasView, in millimetres with Y up; Scale is window units a millimetre and the panel
 * (PanelWidth x PanelHeight) the area the canvas shows. The selection is the edit frame's
 * (EditRect) outlines. Pattern text opens as outlines (PltHelper3), one layer a DataInfo. Every edit
 * runs as an IEditAction and goes on the undo list; undo takes it back onto the redo list. The
 * toolbar commands are in DesignViewModel.Commands.cs, the mouse tools in DesignViewModel.Mouse.cs.
 */
using CanvasView.Design;
using CanvasView.Design.Control;
using CanvasView.EditMudle;
using CanvasView.Model;
using Common.Model;
using Common.UIFrame.Control;
using Common.UIFrame.Control.List;
using Common.UIFrame.View;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace CanvasView.ViewModel
{
    public partial class DesignViewModel : ViewModelDefault
    {
        private CanvasEx canvasView;
        private EditRect editRect;
        private double scale = 1;
        private string zoomText = "100%";
        private string rulerText;

        public DesignViewModel()
        {
            InitCommands();
            // RotatePolygon turns only while the rotation handle holds a point.
            if (gl.LogicController.Instance.ZoomRD.Points.Count == 0)
                gl.LogicController.Instance.ZoomRD.Points.Add(new KPoint(0, 0));
        }

        /// <summary>
        /// 画布（毫米，Y 向上）
        /// </summary>
        public CanvasEx CanvasView
        {
            get { return canvasView; }
            set { canvasView = value; WinActions.View = value; }
        }

        /// <summary>
        /// 选择框：其 Polygons 即当前选择
        /// </summary>
        public EditRect EditRect
        {
            get { return editRect; }
            set
            {
                editRect = value;
                WinActions.EditRange = value;
                value.ZoomStart += () => BeginHandleDrag(Drag.Zoom);
                value.TensileStart += () => BeginHandleDrag(Drag.Tensile);
                value.StartRotating += () => BeginHandleDrag(Drag.Rotate);
            }
        }

        public List<IEditAction> UndoList { get; } = new List<IEditAction>();
        public List<IEditAction> RedoList { get; } = new List<IEditAction>();

        /// <summary>
        /// 正在绘制、尚未提交的图形（预览）
        /// </summary>
        public PList<KPolygon> ClipList { get; } = new PList<KPolygon>();

        /// <summary>
        /// 文字轮廓
        /// </summary>
        public PList<KPolygon> TextList { get; } = new PList<KPolygon>();

        /// <summary>
        /// 画布上的图片
        /// </summary>
        public KImage Image { get; set; }

        /// <summary>
        /// 画布上的全部轮廓（不含组合框和预览）
        /// </summary>
        public PList<KPolygon> CopyList
        {
            get
            {
                if (canvasView == null) return new PList<KPolygon>();
                return canvasView.Children.OfType<KPolygon>().Where(p => !(p is GroupPolygon) && !ClipList.Contains(p)).ToPList();
            }
        }

        public PList<KPolygon> Selected
        {
            get { return editRect == null ? new PList<KPolygon>() : editRect.Polygons; }
        }

        /// <summary>
        /// 载入的图层数（给出轮廓的 DataInfo 数）
        /// </summary>
        public int CanvasLaversNum { get; private set; }

        /// <summary>
        /// 面板（毫米）
        /// </summary>
        public double PanelWidth { get; private set; }
        public double PanelHeight { get; private set; }

        /// <summary>
        /// 面板尺寸（0.01 毫米）
        /// </summary>
        public System.Drawing.Size Size
        {
            get { return new System.Drawing.Size((int)Math.Round(PanelWidth * 100), (int)Math.Round(PanelHeight * 100)); }
        }

        /// <summary>
        /// 显示比例：窗口单位/毫米
        /// </summary>
        public double Scale
        {
            get { return scale; }
            set
            {
                scale = Math.Max(0.001, value);
                ZoomText = Math.Round(scale * 100) + "%";
                RefreshView();
            }
        }

        public string ZoomText
        {
            get { return zoomText; }
            set
            {
                zoomText = value;
                RaisePropertyChanged(() => ZoomText);
            }
        }

        /// <summary>
        /// Applies a typed zoom ("150%" or "150"); text that is no positive number is put back.
        /// </summary>
        public void ApplyZoomText(string text)
        {
            double v;
            if (double.TryParse((text ?? "").Trim().TrimEnd('%'), out v) && v > 0)
                Scale = v / 100;
            else
                ZoomText = Math.Round(scale * 100) + "%";
        }

        /// <summary>
        /// 缩放框选中的一项（"50%" ...）
        /// </summary>
        public string ZoomChoice
        {
            get { return ZoomText; }
            set { if (value != null) ApplyZoomText(value); }
        }

        /// <summary>
        /// 标尺量得的长度
        /// </summary>
        public string RulerText
        {
            get { return rulerText; }
            set
            {
                rulerText = value;
                RaisePropertyChanged(() => RulerText);
            }
        }

        public double HScrollOffset { get; set; }
        public double VScrollOffset { get; set; }

        /// <summary>
        /// 控件大小（窗口单位）
        /// </summary>
        public System.Drawing.Size Viewport { get; private set; }

        /// <summary>
        /// 微调选择的步长（毫米）
        /// </summary>
        public double MoveUnit { get; set; } = 1;

        /// <summary>
        /// 设置值是否以英寸显示（设置窗口选的打印单位，与自动排版同读 SettingManage.Inch）
        /// </summary>
        public bool InchEnable { get; set; } = (MeterLanguage)Business.SettingManage.Instance.Inch == MeterLanguage.Inch;

        /// <summary>
        /// 面板最大尺寸（毫米）
        /// </summary>
        public const double MaxPanel = 50000;

        public string UnitName { get { return InchEnable ? "inch" : "mm"; } }

        /// <summary>
        /// A length in millimetres in the unit the dialogs show (inch when InchEnable), and back.
        /// </summary>
        public double ToUnit(double mm) { return InchEnable ? mm / 25.4 : mm; }
        public double FromUnit(double value) { return InchEnable ? value * 25.4 : value; }

        /// <summary>
        /// 显示中的视图
        /// </summary>
        public DesignViewModel getView() { return this; }

        /// <summary>
        /// 可见区域（毫米，"x,y,宽,高"）
        /// </summary>
        public string Views
        {
            get { return VisibleArea.ToString(CultureInfo.InvariantCulture); }
        }

        private Rect VisibleArea
        {
            get { return new Rect(HScrollOffset / scale, VScrollOffset / scale, Math.Max(0, Viewport.Width - 200) / scale, Viewport.Height / scale); }
        }

        /// <summary>
        /// The control has loaded at this size (its width plus 200): the view is fitted to it.
        /// </summary>
        public void Loaded(System.Drawing.Size size)
        {
            Viewport = size;
            EditArta().Execute(null);
        }

        public int UndoCount() { return UndoList.Count; }

        #region 打开图纸
        /// <summary>
        /// Sets the panel from a size in 0.01 mm.
        /// </summary>
        public void ChangeSize(System.Drawing.Size size)
        {
            PanelWidth = size.Width / 100.0;
            PanelHeight = size.Height / 100.0;
            RefreshView();
        }

        /// <summary>
        /// Opens the patterns in place of what the canvas shows; false when no outline came out of
        /// them. The file name is the NAME the pattern text carries, else the record id.
        /// </summary>
        public bool LoadDataByCar(List<DataInfo> datas)
        {
            Fomart(datas);
            var first = datas.FirstOrDefault();
            var name = first == null ? null : Regex.Match(first.DataContent ?? "", @"PPP\d+,NAME(.+)").Groups[1].Value.Trim();
            EditedCommand.FileName = string.IsNullOrEmpty(name) ? first?.FlowId : name;
            return CanvasLaversNum > 0;
        }

        /// <summary>
        /// Reads each pattern text into outlines (one layer each, its index in DataId) and puts
        /// them on the emptied canvas. The panel grows to hold them and the view is fitted; the
        /// undo list starts afresh.
        /// </summary>
        public void Fomart(List<DataInfo> datas)
        {
            foreach (var old in canvasView.Children.OfType<UIElement>().Where(v => v != editRect).ToList())
                canvasView.Children.Remove(old);
            editRect.ClearEditControls_FunctionArea();
            ClipList.Clear();
            TextList.Clear();
            Image = null;
            Editedif();
            CanvasLaversNum = 0;
            for (int i = 0; i < datas.Count; i++)
            {
                var polys = PltHelper3.GetGraphs(datas[i].DataContent ?? "")
                    .Where(g => g.Count >= 2)
                    .Select(g => new KPolygon(g.Select(p => new KPoint(p.X, p.Y)).ToList()) { DataId = i })
                    .ToList();
                if (polys.Count == 0) continue;
                CanvasLaversNum++;
                polys.ForEach(p => canvasView.Children.Add(p));
            }
            SetPanel(PanelWidth, PanelHeight);
            EditArta().Execute(null);
        }

        /// <summary>
        /// After an open: nothing to undo or redo yet.
        /// </summary>
        public void Editedif()
        {
            UndoList.Clear();
            RedoList.Clear();
        }

        /// <summary>
        /// The command that fits the panel into the control's drawing area (once the control has a
        /// size; the toolbars, the status bar, the margins and the scroll bars take their part).
        /// </summary>
        public VMCommand EditArta()
        {
            return new VMCommand(o =>
            {
                if (Viewport.Width <= 260 || Viewport.Height <= 130 || PanelWidth <= 0 || PanelHeight <= 0)
                    return;
                Scale = Math.Min((Viewport.Width - 260) / PanelWidth, (Viewport.Height - 130) / PanelHeight);
            });
        }

        /// <summary>
        /// The panel size the setting dialog gives (mm); it is never smaller than the outlines.
        /// </summary>
        public void SetPanel(double width, double height)
        {
            var all = CopyList;
            PanelWidth = Math.Max(width, all.Count == 0 ? 0 : all.Max(p => p.Right));
            PanelHeight = Math.Max(height, all.Count == 0 ? 0 : all.Max(p => p.Bottom));
            RefreshView();
        }
        #endregion

        #region 编辑与撤销
        /// <summary>
        /// Runs an edit and keeps it for undo; a new edit drops what could be redone.
        /// </summary>
        public void Do(IEditAction action)
        {
            action.Excute();
            UndoList.Add(action);
            RedoList.Clear();
            RefreshView();
            ActionChanged?.Invoke(action);
        }

        public void Undo()
        {
            if (UndoList.Count == 0) return;
            var action = UndoList[UndoList.Count - 1];
            UndoList.RemoveAt(UndoList.Count - 1);
            action.UnExcute();
            RedoList.Add(action);
            RefreshView();
            ActionChanged?.Invoke(action);
        }

        public void Redo()
        {
            if (RedoList.Count == 0) return;
            var action = RedoList[RedoList.Count - 1];
            RedoList.RemoveAt(RedoList.Count - 1);
            action.Excute();
            UndoList.Add(action);
            RefreshView();
            ActionChanged?.Invoke(action);
        }

        /// <summary>
        /// Puts new outlines on the canvas as one edit and selects them.
        /// </summary>
        public void AddPolygons(IEnumerable<KPolygon> polys)
        {
            var lst = polys.Where(p => p != null && p.Count >= 2).ToList();
            if (lst.Count == 0) return;
            Do(new ChangePolygons(canvasView, new KPolygon[0], lst));
            Select(lst);
        }

        /// <summary>
        /// Replaces outlines by others as one edit (an outline operation, a mirror, a cut) and
        /// selects the new ones.
        /// </summary>
        public void ReplacePolygons(IEnumerable<KPolygon> removed, IEnumerable<KPolygon> added)
        {
            var lst = added.Where(p => p != null && p.Count >= 2).ToList();
            Do(new ChangePolygons(canvasView, removed.ToList(), lst));
            Select(lst);
        }

        public void Select(IEnumerable<KPolygon> polys)
        {
            editRect.SetPolygons(polys.ToPList());
            ShowSelection();
        }

        /// <summary>
        /// The groups shown for the outlines, and the outlines in none.
        /// </summary>
        private PList<KPolygon> WithGroups(IEnumerable<KPolygon> polys)
        {
            var groups = canvasView.Children.OfType<GroupPolygon>().ToList();
            return polys.Select(p => (KPolygon)groups.FirstOrDefault(g => g.Children.Contains(p)) ?? p).Distinct().ToPList();
        }

        /// <summary>
        /// Lays the canvas out at the current scale and redraws every outline; the selection drops
        /// outlines no longer on the canvas and its frame follows.
        /// </summary>
        public void RefreshView()
        {
            if (canvasView == null) return;
            canvasView.Scale = scale;
            canvasView.Width = PanelWidth * scale;
            canvasView.Height = PanelHeight * scale;
            canvasView.BHeight = canvasView.Height;
            foreach (var g in canvasView.Children.OfType<GroupPolygon>().Where(v => v.Children.Count > 0))
            {
                // A group's frame follows its members.
                var pts = g.Children.SelectMany(v => v.Points).ToList();
                double x0 = pts.Min(v => v.X), y0 = pts.Min(v => v.Y), x1 = pts.Max(v => v.X), y1 = pts.Max(v => v.Y);
                var corners = new PList<KPoint> { new KPoint(x0, y0), new KPoint(x1, y0), new KPoint(x1, y1), new KPoint(x0, y1) };
                corners.ForEach(g.BindingPropertyEx);
                g.Points = corners;
            }
            foreach (var p in canvasView.Children.OfType<KPolygon>())
            {
                p.ShowPercentage = scale;
                p.UpdateStyle();
                p.StrokeThickness = 1;
                if (p is GroupPolygon)
                {
                    p.Stroke = Brushes.Gray;
                    p.StrokeDashArray = new DoubleCollection { 4, 3 };
                    p.IsHitTestVisible = false;
                }
                else
                    p.Stroke = ClipList.Contains(p) ? Brushes.RoyalBlue : KPolygon.LineColor ?? Brushes.Black;
            }
            if (editRect != null)
            {
                var kept = Selected.Where(p => p.Parent == canvasView).ToList();
                if (kept.Count != Selected.Count) editRect.SetPolygons(kept.ToPList());
                ShowSelection();
            }
        }

        private void ShowSelection()
        {
            if (Selected.Count == 0)
            {
                editRect.Visibility = Visibility.Collapsed;
                return;
            }
            editRect.SetPolygons(Selected);
            var rect = editRect.SourceRect;
            editRect.Width = Math.Max(rect.Width, 1);
            editRect.Height = Math.Max(rect.Height, 1);
            Canvas.SetLeft(editRect, rect.X);
            Canvas.SetTop(editRect, rect.Y);
            editRect.RenderTransform = new RotateTransform();
            editRect.Visibility = Visibility.Visible;
        }

        public Point ToModel(Point win)
        {
            return new Point(win.X / scale, (canvasView.BHeight - win.Y) / scale);
        }

        /// <summary>
        /// 删除画布上的图片
        /// </summary>
        public void ImageDelete()
        {
            if (Image == null) return;
            canvasView.Children.Remove(Image);
            Image = null;
            ImageChanged?.Invoke(null);
        }
        #endregion

        /// <summary>
        /// Takes outlines off the canvas and puts others on: a delete, a paste, a drawn shape, the
        /// result of an outline operation. Undo does the reverse. Member: [0] the canvas, [1] the
        /// outlines taken off, [2] the outlines put on.
        /// </summary>
        private class ChangePolygons : IEditAction
        {
            public List<object> Member { get; set; }

            public ChangePolygons(CanvasEx view, IList<KPolygon> removed, IList<KPolygon> added)
            {
                Member = new List<object> { view, removed, added };
            }

            public void Excute() { Swap((IList<KPolygon>)Member[1], (IList<KPolygon>)Member[2]); }
            public void ExcuteEx() { Excute(); }
            public void UnExcute() { Swap((IList<KPolygon>)Member[2], (IList<KPolygon>)Member[1]); }

            private void Swap(IList<KPolygon> off, IList<KPolygon> on)
            {
                var view = (CanvasEx)Member[0];
                GroupPolygon.TakeOff(off);
                foreach (var p in off) view.Children.Remove(p);
                foreach (var p in on) view.Children.Add(p);
            }
        }
    }
}
