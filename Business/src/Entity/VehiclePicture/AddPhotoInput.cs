/*
 * Collects everything sent when adding a vehicle-part photo: where the part sits among category,
 * brand, series, year and model, whom it belongs to, and the image itself. Category, brand, series
 * and model each travel as an id plus a name, and nothing here keeps each pair consistent.
 */
using Business.Interface;

namespace Business.Entity.VehiclePicture
{
    /// <summary>
    /// Implementing IInput lets this object go wherever that interface is expected. All members are
    /// plain auto-properties with no checks: unset strings stay null and an unset yearType stays 0.
    /// The image content and its thumbnail are both held as strings, and tags is one string rather
    /// than a list.
    /// </summary>
    public class AddPhotoInput : IInput
    {
        /// <summary>
        /// 标题
        /// </summary>
        public string title { get; set; }
        /// <summary>
        /// 标准分类编号
        /// </summary>
        public string categoryId { get; set; }
        /// <summary>
        /// 标准分类名称
        /// </summary>
        public string categoryName { get; set; }
        /// <summary>
        /// 品牌编号
        /// </summary>
        public string brandId { get; set; }
        /// <summary>
        /// 品牌名称
        /// </summary>
        public string brandName { get; set; }
        /// <summary>
        /// 车系编号
        /// </summary>
        public string serieId { get; set; }
        /// <summary>
        /// 车系名称
        /// </summary>
        public string serieName { get; set; }
        /// <summary>
        /// 年款
        /// </summary>
        public int yearType { get; set; }
        /// <summary>
        /// 车型编号
        /// </summary>
        public string modeId { get; set; }
        /// <summary>
        /// 车型名称
        /// </summary>
        public string modeName { get; set; }
        /// <summary>
        /// 配件代码
        /// </summary>
        public string partCode { get; set; }
        /// <summary>
        /// 配件名称
        /// </summary>
        public string partName { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string remark { get; set; }
        /// <summary>
        /// 客户编号
        /// </summary>
        public string customerId { get; set; }
        /// <summary>
        /// 会员编号
        /// </summary>
        public string accountId { get; set; }
        /// <summary>
        /// 标签
        /// </summary>
        public string tags { get; set; }
        /// <summary>
        /// 数据
        /// </summary>
        public string data { get; set; }
        /// <summary>
        /// 缩略图
        /// </summary>
        public string Thumbnail { get; set; }
    }
}
