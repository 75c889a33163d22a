/*
 * The model, exit-station and user ids that PrintBll.Detail adds to its print-log request. Nothing
 * in this code sets them, so they go out as null until a caller fills them in.
 */
namespace Business.bll
{
    public static class Setting
    {
        public static string modelId { get; set; }

        public static string stationExitId { get; set; }

        public static string userId { get; set; }
    }
}
