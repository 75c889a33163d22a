namespace CanvasView.Design.View
{
    public enum Quadrant
    {
        I,
        II,
        III,
        IV
    }
}
