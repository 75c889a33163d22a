/*
 * How the line tool of the design screen turns the clicked points into an outline (the line and
 * Bezier buttons switch it with DesignViewModel.ConvertMode).
 */
namespace CanvasView.Input
{
    public enum MouseEditMode
    {
        /// <summary>
        /// 折线：点依次相连，点回起点即闭合
        /// </summary>
        DefaultMode,
        /// <summary>
        /// 直线：两点一线
        /// </summary>
        SEditMode,
        /// <summary>
        /// 二次贝塞尔：起点、控制点、终点
        /// </summary>
        QBezierMode,
        /// <summary>
        /// 多点贝塞尔：所有点为控制点
        /// </summary>
        EBezierMode
    }
}
