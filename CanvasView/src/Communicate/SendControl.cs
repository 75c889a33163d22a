/*
 * Sending state shared with the canvas: CanH is the data height of the cutting area, which a
 * fixed-view canvas maps to its window origin.
 */
namespace Business.Common.Communicate
{
    public static class SendControl
    {
        /// <summary>
        /// 画布数据高度
        /// </summary>
        public static double CanH { get; set; }
    }
}
