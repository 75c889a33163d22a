/*
 * Cutter job settings the outline command text reads: the two class codes of the "JD" header and
 * the controller system and version that pick its terminator.
 */
namespace Data.Main
{
    public class MainConfig
    {
        static readonly MainConfig instance = new MainConfig();

        public static MainConfig Instance() { return instance; }

        /// <summary>
        /// 分区（广告价格）类别码
        /// </summary>
        public string AdvertisementPriceClassCode { get; set; } = "";
        /// <summary>
        /// 费率类别码
        /// </summary>
        public string ChargeRateClassCode { get; set; } = "";
        /// <summary>
        /// 控制系统
        /// </summary>
        public string ControlSystem { get; set; } = "";
        /// <summary>
        /// 控制系统版本
        /// </summary>
        public string ControlSystemVersion { get; set; } = "";
    }
}
