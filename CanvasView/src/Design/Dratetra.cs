/*
 * The structure type an outline carries through the Clipper operations (KPolygon.StructType).
 */
namespace CanvasView.Design
{
    public enum Dratetra
    {
        /// <summary>
        /// 普通（黑色）轮廓
        /// </summary>
        BLACK,
    }
}
