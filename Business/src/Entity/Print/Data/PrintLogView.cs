/*
 * Holds one logged print job as a row for WPF list display, deriving from MVVM Light's
 * ObservableObject so it can sit in bound collections. Nearly every member is a plain
 * auto-property filled from outside. Only titleEx and CreateDateDesc are computed: both are
 * read-only and rebuilt from other fields on each get. Numbers and their text forms (area and
 * areaText, len and lenText) are stored separately, as are the thumbnail string and the
 * ThumbnailEx image, so whoever fills the object must keep each pair consistent. The setters raise
 * no change notification, so bound views show values as they stand when the binding reads them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media.Imaging;
using GalaSoft.MvvmLight;

namespace Business.Entity.print.Data
{
    /// <summary>
    /// titleEx joins title and areaText with a hyphen: title "Hood" and areaText "1.5" give
    /// "Hood-1.5", and a null areaText leaves "Hood-". CreateDateDesc formats creationTime as
    /// year-month-day and 24-hour time, so an unset creationTime prints DateTime's default value.
    /// </summary>
    public class PrintLogView : ObservableObject
    {
        /// <summary>
        /// The CarFileIds and CarModeIds lists further down are never created here, so they stay
        /// null until assigned and readers must check them before enumerating.
        /// </summary>
        public string id { get; set; }
        /// <summary>
        /// 单号（来源）
        /// </summary>
        public string no { get; set; }
        /// <summary>
        /// 制面积/长
        /// </summary>
        public double area { get; set; }
        /// <summary>
        /// 制面积/长(文本)
        /// </summary>
        public string areaText { get; set; }
        /// <summary>
        /// 价格
        /// </summary>
        public double price { get; set; }
        /// <summary>
        /// 询价企业
        /// </summary>
        public string device { get; set; }
        /// <summary>
        /// 加工厂
        /// </summary>
        public string modes { get; set; }
        /// <summary>
        /// 打印标题
        /// </summary>
        public string title { get; set; }
        /// <summary>
        /// 扩展子标题
        /// </summary>
        public string titleEx { get { return title + "-" + areaText; } }
        /// <summary>
        /// 单号（打印）
        /// </summary>
        public string paymentNo { get; set; }
        /// <summary>
        /// 服务需求
        /// </summary>
        public string note { get; set; }
        /// <summary>
        /// accountId and accountName, like the customer, category, brand, series and model ID and
        /// name pairs below, are set independently, and nothing here checks that an ID matches its
        /// name.
        /// </summary>
        public string accountId { get; set; }
        /// <summary>
        /// 制作企业
        /// </summary>
        public string accountName { get; set; }
        /// <summary>
        /// 工厂ID
        /// </summary>
        public string customerId { get; set; }
        /// <summary>
        /// 工厂名称
        /// </summary>
        public string customerName { get; set; }
        /// <summary>
        /// 状态
        /// </summary>
        public string statusName { get; set; }
        /// <summary>
        /// 下单日期
        /// </summary>
        public System.DateTime creationTime { get; set; }
        /// <summary>
        /// 下单日期（格式化）
        /// </summary>
        public string CreateDateDesc { get { return creationTime.ToString("yyyy-MM-dd HH:mm:ss"); } }
        /// <summary>
        /// 修改日期
        /// </summary>
        public string lastTime { get; set; }
        /// <summary>
        /// 缩略图
        /// </summary>
        public string thumbnail { get; set; }
        /// <summary>
        /// 缩略图(扩展)
        /// </summary>
        public BitmapImage ThumbnailEx { get; set; }
        /// <summary>
        /// 可发布
        /// </summary>
        public bool CanEdit { get; set; }
        /// <summary>
        /// 设计MD5
        /// </summary>
        public string md5 { get; set; }
        /// <summary>
        /// 设置值
        /// </summary>
        public string setting { get; set; }
        /// <summary>
        /// 类型ID
        /// </summary>
        public string categoryId { get; set; }
        /// <summary>
        /// 品类名称
        /// </summary>
        public string categoryName { get; set; }
        /// <summary>
        /// 品牌ID
        /// </summary>
        public string brandId { get; set; }
        /// <summary>
        /// 品牌名称
        /// </summary>
        public string brandName { get; set; }
        /// <summary>
        /// 车系ID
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
        /// 车型ID
        /// </summary>
        public string modeId { get; set; }
        /// <summary>
        /// 车型名称
        /// </summary>
        public string modeName { get; set; }
        /// <summary>
        /// 部位
        /// </summary>
        public string partname { get; set; }
        /// <summary>
        /// 单据类型
        /// </summary>
        public int SourceType { get; set; }
        /// <summary>
        /// 单据NO
        /// </summary>
        public string SourceNo { get; set; }
        /// <summary>
        /// 单据ID
        /// </summary>
        public string SourceId { get; set; }
        /// <summary>
        /// 图纸IDs
        /// </summary>
        public List<string> CarFileIds { get; set; }
        /// <summary>
        /// 车型IDs
        /// </summary>
        public List<string> CarModeIds { get; set; }
        /// <summary>
        /// 制作长
        /// </summary>
        public double len { get; set; }
        /// <summary>
        /// 制作长(文本)
        /// </summary>
        public string lenText { get; set; }
        /// <summary>
        /// 评论数
        /// </summary>
        public int comments { get; set; }
        /// <summary>
        /// 图纸文件ID
        /// </summary>
        public string fileId { get; set; }
    }
}
