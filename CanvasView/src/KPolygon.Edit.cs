/*
 * The other half of KPolygon: the outline as a sequence of its points (indexer, Count, list), the
 * neighbour look-ups KPoint asks for, the Clipper-side links (StructType, RelatedPolygon, SplitBy),
 * and the state the edit actions read and write (scale, angle, turning, following another outline,
 * side and corner zoom). Parent is set on every point the outline holds, whichever list is
 * assigned to Points. KPolygon is not sealed: groups and model-image outlines derive from it.
 */
using CanvasView.Design;
using CanvasView.EditMudle;
using Common.UIFrame.Control.List;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace CanvasView
{
    public partial class KPolygon : IEnumerable<KPoint>
    {
        /// <summary>
        /// capacity is only a hint; the outline starts empty.
        /// </summary>
        public KPolygon(int capacity) : this() { }

        /// <summary>
        /// A copy of source's points (source may be null) tagged with type.
        /// </summary>
        public KPolygon(Dratetra type, KPolygon source) : this(source == null ? new KPoint[0] : source.Points.Select(v => v.Copy()).ToArray())
        {
            StructType = type;
        }

        public long Id => ID;
        /// <summary>
        /// 可否选择（A4 预览保存后置为 false）
        /// </summary>
        public bool IscanSelect { get; set; } = true;
        public PList<KPoint> list => Points;
        public int Count => Points.Count;
        /// <summary>
        /// The points in order; a closed outline ends at its first point again.
        /// </summary>
        public IEnumerable<KPoint> OutlinePoints => Points.Concat(IsClosed ? Points.Take(1) : new KPoint[0]);
        public KPoint this[int index] => Points[index];
        public int IndexOf(KPoint pt) => Points.IndexOf(pt);
        public IEnumerator<KPoint> GetEnumerator() => Points.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        /// <summary>
        /// 前一个点（首点的前一个是末点）
        /// </summary>
        public KPoint GetLast(KPoint pt)
        {
            var i = Points.IndexOf(pt);
            return Points[(i - 1 + Points.Count) % Points.Count];
        }

        /// <summary>
        /// 后一个点（末点的后一个是首点）
        /// </summary>
        public KPoint GetNext(KPoint pt)
        {
            var i = Points.IndexOf(pt);
            return Points[(i + 1) % Points.Count];
        }

        public int FindIndex(Predicate<KPoint> match) => Points.FindIndex(match);

        /// <summary>
        /// 结构类型
        /// </summary>
        public Dratetra StructType { get; set; }

        /// <summary>
        /// 关联的多边形（半径补偿的原图与结果互相指向）
        /// </summary>
        public KPolygon RelatedPolygon { get; set; }

        /// <summary>
        /// Splits the point sequence into its loops: a loop ends at the first later point that comes
        /// back within tolerance of the loop's start. Points after the last closed loop form the
        /// final piece. An outline that never comes back is one piece, a copy of itself.
        /// </summary>
        public IEnumerable<KPolygon> SplitBy(int tolerance)
        {
            var piece = new List<KPoint>();
            foreach (var p in Points)
            {
                piece.Add(p.Copy());
                if (piece.Count > 2 && piece[0].LengthTo(p) <= tolerance)
                {
                    yield return new KPolygon(piece) { StructType = StructType };
                    piece = new List<KPoint>();
                }
            }
            if (piece.Count > 0)
                yield return new KPolygon(piece) { StructType = StructType, IsClosed = IsClosed };
        }

        /// <summary>
        /// 墙体属性（本产品的轮廓都是普通轮廓 0x0）
        /// </summary>
        public WallClass wallclass { get; } = new WallClass();

        void Adopt(PList<KPoint> old, PList<KPoint> now)
        {
            if (old != null)
            {
                old.Deleted -= Points_Deleted; old.Added -= Points_Added; old.Changed -= Points_Changed;
            }
            foreach (var p in now) p.Parent = this;
            now.Deleted -= Points_Deleted; now.Added -= Points_Added; now.Changed -= Points_Changed;
            now.Deleted += Points_Deleted; now.Added += Points_Added; now.Changed += Points_Changed;
        }

        #region 编辑动作使用
        public double ScaleX { get; set; } = 1;
        public double ScaleY { get; set; } = 1;
        /// <summary>
        /// 旋转角（弧度）：RotatePoint 把它转到点上后归零（点本身带着转角）
        /// </summary>
        public double Angle { get; set; }
        public bool IsSetAngle { get; set; }
        public bool IsVolumeController { get; set; }
        /// <summary>
        /// 约束控制（无约束为 null）
        /// </summary>
        public object ConstraintController { get; set; }
        public double UnitCache { get; set; } = 1;
        public double ScaleXCache { get; set; } = 1;
        public double ScaleYCache { get; set; } = 1;
        /// <summary>
        /// 编辑框缩放本轮廓用的控制（比例即 ScaleX/ScaleY）
        /// </summary>
        public ZoomControl Control => new ZoomControl(() => new Vector(ScaleX, ScaleY), v => { ScaleX = v.X; ScaleY = v.Y; });
        /// <summary>
        /// 水平跨度
        /// </summary>
        public double SpanX => Points.Count == 0 ? 0 : Width;

        /// <summary>
        /// Moves the other points by the offset the first point was last moved by, so the outline
        /// follows its first point.
        /// </summary>
        public void Move()
        {
            var d = Points[0].LastMove;
            foreach (var p in Points.Skip(1)) p.Move(d.X, d.Y);
            Points[0].LastMove = new Vector();
            UpdateStyle();
        }

        /// <summary>
        /// Follows another outline: moves by the offset that outline's first point was last moved by.
        /// </summary>
        public void Move(KPolygon poly)
        {
            var d = poly.Points[0].LastMove;
            Points.ForEach(p => p.Move(d.X, d.Y));
            UpdateStyle();
        }

        /// <summary>
        /// Turns the outline about cent by Angle. The points then carry the turn, so Angle goes back
        /// to 0 and the first point's last move is cleared (a following Move() only redraws).
        /// </summary>
        public void RotatePoint(KPoint cent)
        {
            Rotate(Angle * 180 / Math.PI, cent);
            Angle = 0;
            Points[0].LastMove = new Vector();
            UpdateStyle();
        }

        /// <summary>
        /// Binds a point to this outline's display: it takes the outline's offset and display scale.
        /// </summary>
        public void BindingPropertyEx(KPoint p)
        {
            p.Offset = Offset;
            p.PreViewPercentage = ShowPercentage;
        }

        /// <summary>
        /// Scales the outline about cent by scaleX/scaleXCache and scaleY/scaleYCache (unit is the
        /// length unit both are measured in).
        /// </summary>
        public void Scaling(KPoint cent, double unit, double scaleX, double scaleY, double scaleXCache, double scaleYCache)
        {
            var fx = scaleX / scaleXCache; var fy = scaleY / scaleYCache;
            foreach (var p in Points)
            {
                p.X = cent.X + (p.X - cent.X) * fx;
                p.Y = cent.Y + (p.Y - cent.Y) * fy;
            }
            UpdateStyle();
        }

        /// <summary>
        /// Zooms both axes by per, keeping the named corner (or the centre) in place.
        /// </summary>
        public void Zoom(ZoomType tp, double per, bool updateStyle)
        {
            if (Points.Count == 0) return;
            double ax = tp == ZoomType.LeftUp || tp == ZoomType.LeftDown ? X : tp == ZoomType.ByCent ? (X + Right) / 2 : Right;
            double ay = tp == ZoomType.LeftUp || tp == ZoomType.RightUp ? Y : tp == ZoomType.ByCent ? (Y + Bottom) / 2 : Bottom;
            foreach (var p in Points)
            {
                p.X = ax + (p.X - ax) * per;
                p.Y = ay + (p.Y - ay) * per;
            }
            if (updateStyle) UpdateStyle();
        }

        /// <summary>
        /// Stretches one axis by per, keeping the named side in place (Left/Right along X, Up/Down
        /// along Y; Up is the smaller Y).
        /// </summary>
        public void Zoom(TensileType tp, double per, bool updateStyle)
        {
            if (Points.Count == 0) return;
            bool alongX = tp == TensileType.Left || tp == TensileType.Right;
            double a = tp == TensileType.Left ? X : tp == TensileType.Right ? Right : tp == TensileType.Up ? Y : Bottom;
            foreach (var p in Points)
            {
                if (alongX) p.X = a + (p.X - a) * per;
                else p.Y = a + (p.Y - a) * per;
            }
            if (updateStyle) UpdateStyle();
        }
        #endregion
    }

    /// <summary>
    /// 墙体类别
    /// </summary>
    public class WallClass
    {
        public WallAttribute WallAttribute { get; } = new WallAttribute();
        public Line_Type line_type { get; set; }
    }

    /// <summary>
    /// 另一产品的线型（墙、C7 摄像头、围墙、弱电箱）；本产品的轮廓不属任何线型（0）
    /// </summary>
    public enum Line_Type
    {
        LC_WALL = 1,
        LC_CAMERA_C7,
        LC_FENCE_WALL,
        LC_GET_WEAK_ELETRIC_BOX
    }

    public class WallAttribute
    {
        /// <summary>
        /// 0x0：普通轮廓
        /// </summary>
        public int uniqueWallType { get; set; }
    }
}
