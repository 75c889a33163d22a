namespace CanvasView.Design.View
{
    public enum Quadrant
    {
        I,
        II,
        III,
        IV,
        // 屏幕坐标中的名称（Y 向下为正）
        TopRight = I,
        TopLeft = II,
        BottomLeft = III,
        BottomRight = IV
    }
}
