/*
 * Lists the canvas editing modes: drawing, selecting, moving, scaling, stretching, rotating,
 * grouping, cutting, image and text handling, plus ruler and hand tools.
 */
namespace CanvasView.EditMudle
{
    /// <summary>
    /// Stored as a byte, so there can be at most 256 members, and values follow declaration order
    /// from Normal = 0.
    /// </summary>
    public enum EditMode : byte
    {
        /// <summary>
        /// 鼠标(或者说普通状态)
        /// </summary>
        Normal = 0,
        /// <summary>
        /// Values count on from Normal, so DrawText is 1 and DrawRect is 3, and inserting a member
        /// shifts every later value.
        /// </summary>
        DrawText,
        DrawTriangle,
        DrawRect,
        DrawEllipse,
        DrawE5,
        DrawE6,
        /// <summary>
        /// 创建图形(画线)
        /// </summary>
        DrawPolygon,
        /// <summary>
        /// 点击选中图形
        /// </summary>
        SelectPolygon,


        /// <summary>
        /// 点击选中点
        /// </summary>
        SelectPoint,
        /// <summary>
        /// 移动图形
        /// </summary>
        MovePolygon,
        /// <summary>
        /// 移动点
        /// </summary>
        MovePoint,
        /// <summary>
        /// 缩放图形
        /// </summary>
        ZoomPolygon,
        /// <summary>
        /// 拉伸图形(一般只有长方形能拉伸)
        /// </summary>
        TensilePolygon,
        /// <summary>
        /// 选中图形的情况下.添加图形
        /// </summary>
        AddPolygon,
        /// <summary>
        /// 选中图形的情况下,删除图形
        /// </summary>
        DeletePolygon,
        /// <summary>
        /// 选中图形的情况下,添加点
        /// </summary>
        AddPoint,
        /// <summary>
        /// 选中图形的情况下,删除点
        /// </summary>
        DeletePoint,
        /// <summary>
        /// 图形旋转
        /// </summary>
        RotatePolygon,
        /// <summary>
        /// 构成套料
        /// </summary>
        Group,
        /// <summary>
        /// Group and UnGroup sit side by side, so their values differ by one.
        /// </summary>
        UnGroup,
        Extension,
        Cut,
        CutA,
        CutLine,


        /// <summary>
        /// 移动图片
        /// </summary>
        MoveImage,
        /// <summary>
        /// The image modes repeat the polygon move, rotate, stretch and zoom set for pictures.
        /// </summary>
        RotateImage,
        TensileImage,
        ZoomImage,


        /// <summary>
        /// 移动文字
        /// </summary>
        MoveWord,

        PullLine,

        Ruler,

        MoveHand,
    }
}
