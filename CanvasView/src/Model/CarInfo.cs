/*
 * Plain data holders for one vehicle entry and a wrapper listing such entries; no member has
 * logic.
 */
using GalaSoft.MvvmLight;
using System.Collections.Generic;

namespace CanvasView.Model
{
    public class CarInfo
    {
        /// <summary>
        /// 工艺标准
        /// </summary>
        public string Standard { get; set; }
        /// <summary>
        /// 工艺标准ID
        /// </summary>
        public int ID { get; set; }
        /// <summary>
        /// Year is an int here, unlike the string Year in CarYear.
        /// </summary>
        public int Year { get; set; }
        /// <summary>
        /// 车厂
        /// </summary>
        public string Make { get; set; }
        /// <summary>
        /// 型号
        /// </summary>
        public string Model { get; set; }
        /// <summary>
        /// 子型号
        /// </summary>
        public string SubModel { get; set; }
        /// <summary>
        /// 系列
        /// </summary>
        public string Series { get; set; }
    }


    public class QueryCar
    {
        /// <summary>
        /// Public field with no initializer, so it stays null until assigned.
        /// </summary>
        public List<CarInfo> CList;
    }
}
