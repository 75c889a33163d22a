/*
 * The toolbar commands of the design screen and the values the setting dialogs hand in. A command
 * that works on outlines takes the selection (all outlines where noted) and runs as one edit:
 * the core edit actions (MovePolygon, TensilePolygon, GroupPolygons, UnGroupPolygons,
 * PolygonsClose, PastePolygon) or a ChangePolygons for what replaces outlines. The clipboard is
 * LibryController's copy text (WinActions.CopyData).
 */
using CanvasView.CanvasLogic.EditMudle;
using CanvasView.Design;
using CanvasView.Design.Control;
using CanvasView.EditMudle;
using CanvasView.EditMudle.EditMudle;
using CanvasView.Input;
using Clipper2Lib;
using Common;
using Common.UIFrame.Control.List;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace CanvasView.ViewModel
{
    public partial class DesignViewModel
    {
        public VMCommand DeleteCommand { get; private set; }
        public VMCommand DeleteAllCommand { get; private set; }
        public VMCommand CopyCommand { get; private set; }
        public VMCommand PasteEditControlCommand { get; private set; }
        public VMCommand CutCommand { get; private set; }
        public VMCommand DrawRectCommand { get; private set; }
        public VMCommand DrawElliCommand { get; private set; }
        public VMCommand DrawTriangleCommand { get; private set; }
        public VMCommand DrawE5Command { get; private set; }
        public VMCommand DrawE6Command { get; private set; }
        public VMCommand DrawLineCommand { get; private set; }
        public VMCommand DrawRulerCommand { get; private set; }
        public VMCommand DrawTextCommand { get; private set; }
        public VMCommand CuttingLineCommand { get; private set; }
        public VMCommand CutLineCommand { get; private set; }
        public VMCommand NormalCommand { get; private set; }
        public VMCommand escMouseCommand { get; private set; }
        public VMCommand UndoCommand { get; private set; }
        public VMCommand RedoCommand { get; private set; }
        public VMCommand GroupCommand { get; private set; }
        public VMCommand UnGroupCommand { get; private set; }
        public VMCommand MergeGroupCommand { get; private set; }
        public VMCommand MirroringXCommand { get; private set; }
        public VMCommand MirroringYCommand { get; private set; }
        public VMCommand MoveLeftButtomCommand { get; private set; }
        public VMCommand IntersectCommand { get; private set; }
        public VMCommand UnionCommand { get; private set; }
        /// <summary>
        /// Console(true): the last outline less the first
        /// </summary>
        public VMCommand ExcludeCommand { get; private set; }
        public VMCommand XorCommand { get; private set; }
        public VMCommand PolygonClose { get; private set; }
        /// <summary>
        /// 编辑的图纸（FileName 为图纸名）
        /// </summary>
        public VMCommand EditedCommand { get; private set; }
        /// <summary>
        /// 打印：the print window (DesignViewModel.Print.cs)
        /// </summary>
        public VMCommand PlayCommand { get; private set; }
        /// <summary>
        /// 切割：the print window (DesignViewModel.Print.cs)
        /// </summary>
        public VMCommand CuttingCommand { get; private set; }
        /// <summary>
        /// 保存到我的数据（DesignViewModel.Save.cs）
        /// </summary>
        public VMCommand SaveCommand { get; private set; }

        private void InitCommands()
        {
            DeleteCommand = new VMCommand(o => Delete(Selected));
            DeleteAllCommand = new VMCommand(o => Delete(CopyList));
            CopyCommand = new VMCommand(o => Copy());
            PasteEditControlCommand = new VMCommand(o => Paste());
            CutCommand = new VMCommand(o => { Copy(); Delete(Selected); });
            DrawRectCommand = ToolCommand(EditMode.DrawRect);
            DrawElliCommand = ToolCommand(EditMode.DrawEllipse);
            DrawTriangleCommand = ToolCommand(EditMode.DrawTriangle);
            DrawE5Command = ToolCommand(EditMode.DrawE5);
            DrawE6Command = ToolCommand(EditMode.DrawE6);
            DrawLineCommand = new VMCommand(o => SetMode(EditMode.DrawPolygon), FinishLine, CancelDrawing);
            DrawRulerCommand = ToolCommand(EditMode.Ruler);
            DrawTextCommand = ToolCommand(EditMode.DrawText);
            CuttingLineCommand = ToolCommand(EditMode.PullLine);
            CutLineCommand = ToolCommand(EditMode.CutLine);
            NormalCommand = ToolCommand(EditMode.Normal);
            escMouseCommand = new VMCommand(o => { CancelDrawing(); SetMode(EditMode.Normal); editRect.ClearEditControls_FunctionArea(); });
            UndoCommand = new VMCommand(o => Undo());
            RedoCommand = new VMCommand(o => Redo());
            GroupCommand = new VMCommand(o => Group());
            MergeGroupCommand = new VMCommand(o => Group());
            UnGroupCommand = new VMCommand(o =>
            {
                var groups = WithGroups(Selected).OfType<GroupPolygon>().ToPList<KPolygon>();
                if (groups.Count > 0) Do(new UnGroupPolygons(groups));
            });
            MirroringXCommand = new VMCommand(o => Mirror(true));
            MirroringYCommand = new VMCommand(o => Mirror(false));
            MoveLeftButtomCommand = new VMCommand(o => MoveLeftButtom());
            IntersectCommand = new VMCommand(o => Operate(PathExtensions.PolygonsIntersect));
            UnionCommand = new VMCommand(o => Operate(PathExtensions.PolygonsUnion));
            ExcludeCommand = new VMCommand(o => Operate(s => PathExtensions.PolygonsExclude(s, o is bool b && b)));
            XorCommand = new VMCommand(o => Operate(PathExtensions.PolygonsXor));
            PolygonClose = new VMCommand(o => { if (Selected.Count > 0) Do(new PolygonsClose(Selected.ToPList())); });
            EditedCommand = new VMCommand(null);
            PlayCommand = new VMCommand(o => OpenPrint());
            CuttingCommand = new VMCommand(o => OpenPrint());
            SaveCommand = new VMCommand(o => IsSave3());
        }

        private VMCommand ToolCommand(EditMode mode)
        {
            return new VMCommand(o => SetMode(mode));
        }

        private void Delete(PList<KPolygon> polys)
        {
            if (polys.Count == 0) return;
            ReplacePolygons(polys.ToList(), new KPolygon[0]);
        }

        /// <summary>
        /// The selection as clipboard text: an outline a line, "x,y" points separated by ';', a
        /// closed outline ending on its first point again.
        /// </summary>
        private void Copy()
        {
            if (Selected.Count == 0) return;
            WinActions.CopyData = string.Join("\n", Selected.Select(p =>
                string.Join(";", p.OutlinePoints
                    .Select(v => v.X.ToString(CultureInfo.InvariantCulture) + "," + v.Y.ToString(CultureInfo.InvariantCulture)))));
        }

        /// <summary>
        /// Puts the clipboard outlines on the canvas with their lower left corner at the last
        /// mouse point on the canvas.
        /// </summary>
        private void Paste()
        {
            var lst = new PastePolygon(ApplicationCommands.Paste.Name, new KPoint(WinActions.MousePoint)).ExcuteReturn();
            if (lst == null || lst.Count == 0)
            {
                MessageService.Show(LangRD.R_CanvasView("canvasview38"));//"无可粘帖内容"
                return;
            }
            AddPolygons(lst);
        }

        private void Group()
        {
            var lst = WithGroups(Selected);
            if (lst.Count > 1) Do(new GroupPolygons(lst));
        }

        /// <summary>
        /// Mirrors the selection (all outlines when none is chosen) left-right or top-bottom in
        /// its own box.
        /// </summary>
        private void Mirror(bool leftRight)
        {
            var lst = Selected.Count > 0 ? Selected.ToList() : CopyList.ToList();
            if (lst.Count == 0) return;
            double sx = lst.Min(p => p.X) + lst.Max(p => p.Right), sy = lst.Min(p => p.Y) + lst.Max(p => p.Bottom);
            var mirrored = lst.Select(p =>
            {
                var m = leftRight ? p.Horizontal() : p.VerticalMirror();
                m.Move(leftRight ? sx : 0, leftRight ? 0 : sy);
                m.IsClosed = p.IsClosed;
                m.DataId = p.DataId;
                return m;
            }).ToList();
            ReplacePolygons(lst, mirrored);
        }

        /// <summary>
        /// Moves the selection (all outlines when none is chosen) so its box starts at the
        /// panel's lower left corner.
        /// </summary>
        private void MoveLeftButtom()
        {
            var lst = Selected.Count > 0 ? Selected.ToList() : CopyList.ToList();
            if (lst.Count == 0) return;
            MoveBy(lst, -lst.Min(p => p.X), -lst.Min(p => p.Y));
        }

        /// <summary>
        /// Moves outlines by a model offset (mm); MovePolygon takes it as a window offset.
        /// </summary>
        private void MoveBy(List<KPolygon> lst, double dx, double dy)
        {
            if (dx != 0 || dy != 0)
                Do(new MovePolygon(lst, dx * scale, -dy * scale));
        }

        /// <summary>
        /// Moves the selection by whole steps of MoveUnit (the arrow keys).
        /// </summary>
        public void NudgeSelection(int stepsX, int stepsY)
        {
            if (Selected.Count > 0) MoveBy(Selected.ToList(), stepsX * MoveUnit, stepsY * MoveUnit);
        }

        /// <summary>
        /// An outline operation on the selection: it works on the first and the last outline
        /// chosen and puts its result in their place.
        /// </summary>
        private void Operate(Func<IEnumerable<KPolygon>, List<KPolygon>> operation)
        {
            var lst = Selected.ToList();
            if (lst.Count < 2)
            {
                MessageService.Show(LangRD.R_CanvasView("canvas_SelectTwo"));
                return;
            }
            var result = operation(lst);
            ReplacePolygons(new[] { lst.First(), lst.Last() }, result);
        }

        /// <summary>
        /// Equal-distance copy or move (radius compensation): each chosen outline offset by delta
        /// mm (outward when positive), put beside it (copy) or in its place.
        /// </summary>
        public void Offset(double delta, JoinType join, bool copy)
        {
            var lst = Selected.ToList();
            var result = lst.Select(p => PathExtensions.RadiusCompensationPolygon(p, delta, 0.25, join)).Where(p => p != null).ToList();
            if (result.Count == 0) return;
            ReplacePolygons(copy ? new KPolygon[0] : lst.ToArray(), result);
        }

        /// <summary>
        /// Stretches the selection by the factors that bring its box to width x height mm; each
        /// outline keeps its own left and lower sides (TensilePolygon).
        /// </summary>
        public void ResizeSelection(double width, double height)
        {
            var lst = Selected.ToPList();
            if (lst.Count == 0 || width <= 0 || height <= 0) return;
            double w = lst.Max(p => p.Right) - lst.Min(p => p.X), h = lst.Max(p => p.Bottom) - lst.Min(p => p.Y);
            var steps = new List<IEditAction>();
            if (w > 0) steps.Add(new TensilePolygon(TensileType.Left, lst, width / w));
            if (h > 0) steps.Add(new TensilePolygon(TensileType.Up, lst, height / h));
            if (steps.Count > 0) Do(new ActionGroup(steps));
        }

        /// <summary>
        /// Adds an arc shape of the arc dialog at the middle of the visible area: Circle, Arc (the
        /// open upper half), Arcline (that half closed by its diameter), Sector (a closed quarter
        /// with its centre) or Ring-sector (a quarter ring down to half the radius), each arc in
        /// segments pieces.
        /// </summary>
        public void AddArc(string type, double radius, int segments)
        {
            var v = VisibleArea;
            var c = Viewport.Width > 200 ? new Point(v.X + v.Width / 2, PanelHeight - v.Y - v.Height / 2) : new Point(PanelWidth / 2, PanelHeight / 2);
            Func<double, double, double, List<KPoint>> arc = (r, from, to) => Enumerable.Range(0, segments + 1)
                .Select(i => from + (to - from) * i / segments)
                .Select(a => new KPoint(c.X + r * Math.Cos(a), c.Y + r * Math.Sin(a))).ToList();
            List<KPoint> pts;
            switch (type)
            {
                case "Circle": pts = arc(radius, 0, 2 * Math.PI); break;
                case "Arc": pts = arc(radius, 0, Math.PI); break;
                case "Arcline": pts = arc(radius, 0, Math.PI); pts.Add(pts[0].Copy()); break;
                case "Sector": pts = arc(radius, 0, Math.PI / 2); pts.Add(new KPoint(c.X, c.Y)); pts.Add(pts[0].Copy()); break;
                default:
                    pts = arc(radius, 0, Math.PI / 2);
                    pts.AddRange(arc(radius / 2, Math.PI / 2, 0));
                    pts.Add(pts[0].Copy());
                    break;
            }
            AddPolygons(new[] { new KPolygon(pts) });
        }

        /// <summary>
        /// Switches the line tool (line or Bezier) and takes it up.
        /// </summary>
        public void ConvertMode(MouseEditMode mode)
        {
            LineMode = mode;
            SetMode(EditMode.DrawPolygon);
        }
    }
}
