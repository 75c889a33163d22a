/*
 * Lookup pairs for each filter level, each a string Key with one display value, plus a catalogue
 * display entry that inherits MVVM Light's ObservableObject. Every value is a plain auto-property
 * with no logic.
 */
using GalaSoft.MvvmLight;

namespace CanvasView.Model
{
    /// <summary>
    /// The same Key-plus-value shape repeats in the five classes below; only the name of the value
    /// property differs.
    /// </summary>
    public class CarStandard
    {
        /// <summary>
        /// Key is a string, unlike the int ID used in CarInfo.
        /// </summary>
        public string Key { get; set; }
        public string Standard { get; set; }
    }

    public class CarMake
    {
        public string Key { get; set; }
        public string Make { get; set; }
    }

    public class CarYear
    {
        /// <summary>
        /// Key and Year are both strings here, while CarInfo stores Year as an int.
        /// </summary>
        public string Key { get; set; }
        public string Year { get; set; }
    }

    public class CarModel
    {
        public string Key { get; set; }
        public string Model { get; set; }
    }

    public class CarSubModel
    {
        public string Key { get; set; }
        public string SubModel { get; set; }
    }

    public class CarSeries
    {
        public string Key { get; set; }
        public string Series { get; set; }
    }


    /// <summary>
    /// Holds one catalogue row: file version and path, make, model and submodel names, data
    /// identity and type, text fields, thumbnail bytes and the path animation as a string.
    /// </summary>
    public class ShowCarData : ObservableObject
    {
        /// <summary>
        /// 文件版本
        /// </summary>
        public string fileVersion { get; set; }
        /// <summary>
        /// 文件Path
        /// </summary>
        public string filePath { get; set; }
        /// <summary>
        /// 系列
        /// </summary>
        public string categoryName { get; set; }
        /// <summary>
        /// 品牌
        /// </summary>
        public string brandName { get; set; }
        /// <summary>
        /// 型号
        /// </summary>
        public string model { get; set; }
        /// <summary>
        /// 子型号
        /// </summary>
        public string subModel { get; set; }
        /// <summary>
        /// 数据ID
        /// </summary>
        public int DataId { get; set; }
        /// <summary>
        /// 数据类型
        /// </summary>
        public int DataType { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 描述
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public string CreateTime { get; set; }
        /// <summary>
        /// 区域
        /// </summary>
        public string Area { get; set; }
        /// <summary>
        /// 数据缩略图
        /// </summary>
        public byte[] FileImg { get; set; }
        /// <summary>
        /// 路径动画图片
        /// </summary>
        public string PathData { get; set; }
    }
}
