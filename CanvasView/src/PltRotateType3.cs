/*
 * Anchor choices for rotating a shape; Default turns about the lower-left corner.
 */
namespace CanvasView
{
    /// <summary>
    /// 绕点旋转模式
    /// </summary>
    public enum PltRotateType3
    {
        Default,//默认：也就是左下角
        SelfCetner,//自己的中心
        LeftTop,//左上角
        Origin,//坐标原点
        CustomEntity,//自定义点
    }
}
