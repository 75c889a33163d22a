/*
 * The base point angles around the canvas are measured from (BaseX, BaseY); it starts at the
 * origin.
 */
namespace Common
{
    public static class CoordUtil
    {
        public static double BaseX { get; set; }
        public static double BaseY { get; set; }
    }
}
