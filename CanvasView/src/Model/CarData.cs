/*
 * Plain data holders for cutting data records, their path preview images, user file lists and core
 * data file details; nothing here has logic, and the list wrappers and image bytes are public
 * fields that start null until assigned.
 */
using CanvasView.Model;
using System.Collections.Generic;

namespace CanvasView.Model
{
    public class QueryCarData
    {
        public List<CarData> CarDataList;
    }

    public class CarData
    {
        public int DataId { get; set; }
        public string FileDisplayName { get; set; }
        public string Descrption { get; set; }
        /// <summary>
        /// 指令集
        /// </summary>
        public string Cmd { get; set; }
        /// <summary>
        /// 后台显示路径图片
        /// </summary>
        public PltImgInfo PltImg { get; set; }
    }

    /// <summary>
    /// Holds only lowercase key and value strings, with no other member or behaviour.
    /// </summary>
    public class CarData1
    {
        public string key { get; set; }
        public string value { get; set; }
    }

    /// <summary>
    /// 路径图片信息
    /// </summary>
    public class PltImgInfo
    {
        /// <summary>
        /// 图片
        /// </summary>
        public byte[] Png;
        /// <summary>
        /// 图片宽
        /// </summary>
        public double width;
        /// <summary>
        /// 图片高
        /// </summary>
        public double height;
    }

    /// <summary>
    /// Holds only the image bytes, without the width and height that PltImgInfo carries.
    /// </summary>
    public class PltImgInfo1
    {
        /// <summary>
        /// 图片
        /// </summary>
        public byte[] Png;
    }

    public class UserFileList
    {
        public List<UserFileItem> List;
    }

    /// <summary>
    /// Id is an int here, while UserFileAddReq.FileId is a string.
    /// </summary>
    public class UserFileItem
    {
        /// <summary>
        /// 文件ID
        /// </summary>
        public int Id;
        /// <summary>
        /// 显示名称
        /// </summary>
        public string DisplayName;
    }

    /// <summary>
    /// Identifies a data file by its own Id, the CarId it belongs to and an integer FileVersion,
    /// whereas ShowCarData keeps its file version as a string.
    /// </summary>
    public class  CoreDataInfo
    {
        /// <summary>
        /// 数据ID
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// 车型数据ID
        /// </summary>
        public int CarId { get; set; }
        /// <summary>
        /// 文件名称
        /// </summary>
        public string FileName { get; set; }
        /// <summary>
        /// 文件版本
        /// </summary>
        public int FileVersion { get; set; }
    }


}
