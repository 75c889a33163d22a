/*
 * Holds one country record as plain data: every public property reads and writes one private field
 * directly, with no checks, so values including null are stored exactly as given.
 */
using System;

namespace Business.Entity
{
    /// <summary>
    /// 国家.
    /// </summary>
    public class Region
    {
        #region Attribute
        /// <summary>
        /// Backs the Code property, so serialization and bindings see this value under the name
        /// Code rather than recordid.
        /// </summary>
        private string recordid;
        private string name;
        private string abbr;
        private string localization;
        private string continent;
        /// <summary>
        /// Kept as a string, so any leading zeros or plus sign survive exactly as assigned.
        /// </summary>
        private string telcode;
        /// <summary>
        /// Zero until assigned.
        /// </summary>
        private int sort;
        #endregion
        #region Property
        /// <summary>
        /// 记录标识.
        /// </summary>
        public string Code { get => recordid; set => recordid = value; }
        /// <summary>
        /// 名称.
        /// </summary>
        public string Name { get => name; set => name = value; }
        /// <summary>
        /// 简称.
        /// </summary>
        public string Abbr { get => abbr; set => abbr = value; }
        /// <summary>
        /// 本地化名称.
        /// </summary>
        public string Localization { get => localization; set => localization = value; }
        /// <summary>
        /// 所在洲.
        /// </summary>
        public string Continent { get => continent; set => continent = value; }
        /// <summary>
        /// 电话区号.
        /// </summary>
        public string TelCode { get => telcode; set => telcode = value; }
        /// <summary>
        /// 排序.
        /// </summary>
        public int Sort { get => sort; set => sort = value; }
        #endregion
    }
}
