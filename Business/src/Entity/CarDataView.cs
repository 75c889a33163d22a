/*
 * Holds one car design file as a flat record for the catalogue browser's lists and detail views.
 * Almost every property is a plain getter and setter over its own private field, and no setter
 * validates or converts its input. Only service, Thumbnail, ReleaseTimeDesc and DescEx compute
 * anything, and they read from other fields in the record. Paired values, such as Area with
 * AreaText and len with lenText, are stored side by side and never derived from each other.
 * Whoever fills the record must set both halves.
 */
using System;
using System.Collections.Generic;
using Common;
using GalaSoft.MvvmLight;

namespace Business.Entity
{
    /// <summary>
    /// Derives from ObservableObject, but none of its setters raise PropertyChanged. A WPF binding
    /// reads each value when the binding is evaluated and does not see later assignments to these
    /// properties.
    /// </summary>
    public class CarDataView : ObservableObject
    {
        #region 字段

        /// <summary>
        /// Reference fields start as null and value fields start at their defaults: false, 0, 0.0
        /// or DateTime.MinValue. Every getter returns these unchanged until something assigns them.
        /// </summary>
        private string _fileid;
        private string name;
        private string partCode;
        private string filePath;
        private string fileName;
        private string fileMD5;
        private string fileVersion;
        private double area;
        private string areaText;
        private string remark;
        private string carName;
        private string carTitle;
        private string categoryId;
        private string categoryName;
        private string brandId;
        private string brandName;
        private int _yearType;
        private string serie;
        private string model;
        private string subModel;
        private string partName;
        private string memberId;
        private string memberName;
        private string customerId;
        private string customerName;
        private string _thumbnail;
        private string thumbnailUrl;
        /// <summary>
        /// Byte count that service grades into a size unit. Because it is an int, it can hold at
        /// most int.MaxValue, a little under 2 GiB.
        /// </summary>
        private int BytesToRead;
        private System.Windows.Media.Imaging.BitmapImage thumbnailex;
        private string checkBox;
        private bool selected;
        private DateTime releasetime;
        private bool canview;
        private bool canedit;
        private bool _canAllow;
        private bool noPermissionShow;
        private string noPermissionTip;
        private string _modeId;
        private string _modeName;
        private string serieId;
        private string serieName;
        private string sourceId;
        private string sourceNo;
        private int sourceType;
        /// <summary>
        /// Both lists are exposed through properties that return the same instance they hold. A
        /// caller that adds to or removes from them changes this record directly.
        /// </summary>
        private List<string> carfileids;
        private List<string> carmodeids;
        private string _lenText;
        private double _len;
        private int _views;
        private int _cuts;
        private int _comments;
        private double _commentRate;
        private string _comment;
        private double _score;

        #endregion

        #region 属性

        /// <summary>
        /// ID
        /// </summary>
        public string fileid
        {
            get { return _fileid; }
            set { _fileid = value; }
        }

        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// 图号
        /// </summary>
        public string PartCode
        {
            get { return partCode; }
            set { partCode = value; }
        }

        /// <summary>
        /// 路径
        /// </summary>
        public string FilePath
        {
            get { return filePath; }
            set { filePath = value; }
        }

        /// <summary>
        /// 文件名
        /// </summary>
        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }

        /// <summary>
        /// 文件md5
        /// </summary>
        public string FileMD5
        {
            get { return fileMD5; }
            set { fileMD5 = value; }
        }

        /// <summary>
        /// 版本
        /// </summary>
        public string FileVersion
        {
            get { return fileVersion; }
            set { fileVersion = value; }
        }

        /// <summary>
        /// 面积
        /// </summary>
        public double Area
        {
            // The numeric area is not linked to AreaText, so changing one leaves the other as it
            // was.
            get { return area; }
            set { area = value; }
        }

        /// <summary>
        /// 面积展示
        /// </summary>
        public string AreaText
        {
            get { return areaText; }
            set { areaText = value; }
        }

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark
        {
            get { return remark; }
            set { remark = value; }
        }

        /// <summary>
        /// 车型
        /// </summary>
        public string CarName
        {
            get { return carName; }
            set { carName = value; }
        }

        /// <summary>
        /// 车型标题
        /// </summary>
        public string CarTitle
        {
            get { return carTitle; }
            set { carTitle = value; }
        }

        /// <summary>
        /// categoryId ID
        /// </summary>
        public string CategoryId
        {
            get { return categoryId; }
            set { categoryId = value; }
        }

        /// <summary>
        /// categoryId 名称
        /// </summary>
        public string CategoryName
        {
            get { return categoryName; }
            set { categoryName = value; }
        }

        /// <summary>
        /// BrandId ID
        /// </summary>
        public string BrandId
        {
            get { return brandId; }
            set { brandId = value; }
        }

        /// <summary>
        /// brandName名称
        /// </summary>
        public string BrandName
        {
            get { return brandName; }
            set { brandName = value; }
        }

        /// <summary>
        /// 年款类型
        /// </summary>
        /// <remarks>0：既有【2012后】也有【2012前】1 ：2012前 2：2012后</remarks>
        public int yearType
        {
            // The code does not check the value against the 0, 1 and 2 listed in the remarks, so
            // any int is accepted.
            get { return _yearType; }
            set { _yearType = value; }
        }
        //serie
        public string Serie
        {
            get { return serie; }
            set { serie = value; }
        }

        //model
        public string Model
        {
            get { return model; }
            set { model = value; }
        }

        /// <summary>
        /// submodel
        /// </summary>
        public string SubModel
        {
            get { return subModel; }
            set { subModel = value; }
        }

        //PartName
        public string PartName
        {
            get { return partName; }
            set { partName = value; }
        }

        //MemberId
        public string MemberId
        {
            get { return memberId; }
            set { memberId = value; }
        }

        //MemberName
        public string MemberName
        {
            get { return memberName; }
            set { memberName = value; }
        }

        //CustomerId
        public string CustomerId
        {
            get { return customerId; }
            set { customerId = value; }
        }

        //CustomerName
        public string CustomerName
        {
            get { return customerName; }
            set { customerName = value; }
        }

        /// <summary>
        /// 大小类型 可能是 "G"  "M"  "K"  "BYTE"
        /// </summary>
        public string service
        {
            get
            {
                // Checks run from the largest threshold down, and each comparison includes its
                // boundary, so the first match wins. For example, 1,073,741,824 gives "G",
                // 1,048,576 gives "M", 1,048,575 gives "K", 1023 gives "BYTE", and 0 or any
                // negative count also gives "BYTE".
                if (this.BytesToRead >= 1024 * 1024 * 1024)
                {
                    return "G";
                }
                if (this.BytesToRead >= 1024 * 1024)
                {
                    return "M";
                }
                if (this.BytesToRead >= 1024)
                {
                    return "K";
                }
                return "BYTE";
            }
        }

        //缩略图
        public string Thumbnail
        {
            // Read-only alias of thumbnail. Both read _thumbnail, so a value assigned through
            // thumbnail appears under either name.
            get
            {
                return _thumbnail;
            }
        }

        /// <summary>
        /// 缩略图
        /// </summary>
        public string thumbnail
        {
            get { return _thumbnail; }
            set { _thumbnail = value; }
        }

        /// <summary>
        /// 缩略图-网络地址
        /// </summary>
        public string ThumbnailUrl
        {
            // A separate string from thumbnail. Setting one does not fill in the other.
            get { return thumbnailUrl; }
            set { thumbnailUrl = value; }
        }

        /// <summary>
        /// md5 校验后的缩略图
        /// Reason:视图中直接使用ThumbnailEx报错
        /// “Must create DependencySource on same Thread as the DependencyObject”
        /// </summary>
        public System.Windows.Media.Imaging.BitmapImage ThumbnailEx
        {
            // Holds a WPF BitmapImage object rather than a path or URL string, so its value can be
            // assigned directly without loading it from thumbnail or ThumbnailUrl.
            get { return thumbnailex; }
            set { thumbnailex = value; }
        }

        /// <summary>
        /// 设置选择包选择框
        /// </summary>
        public string CheckBox
        {
            get { return checkBox; }
            set { checkBox = value; }
        }

        /// <summary>
        /// 文件列表是否选中
        /// </summary>
        public bool Selected
        {
            // Plain flag for list selection. Because nothing raises a change notification, a
            // checkbox bound to it is not updated when code sets it.
            get { return selected; }
            set { selected = value; }
        }
        /// <summary>
        /// 发行时间
        /// </summary>
        public DateTime ReleaseTime
        {
            get { return releasetime; }
            set { releasetime = value; }
        }
        /// <summary>
        /// 发行时间描述
        /// </summary>
        public string ReleaseTimeDesc
        {
            // Formats the stored release time on every read through
            // DateFormatHelper.ToOnlyDateString. If ReleaseTime was never set, the helper receives
            // DateTime.MinValue.
            get { return DateFormatHelper.ToOnlyDateString(this.releasetime); }
        }

        /// <summary>
        /// 可查看
        /// </summary>
        public bool CanView
        {
            // CanView, CanEdit and CanAllow are independent flags. Nothing here keeps them
            // consistent, for example by making CanEdit imply CanView.
            get { return canview; }
            set { canview = value; }
        }

        /// <summary>
        /// 可保存
        /// </summary>
        public bool CanEdit
        {
            get { return canedit; }
            set { canedit = value; }
        }

        /// <summary>
        /// 是否可以编辑
        /// </summary>
        public bool CanAllow
        {
            get { return _canAllow; }
            set { _canAllow = value; }
        }

        /// <summary>
        /// 无权限图片展示
        /// </summary>
        public bool NoPermissionShow
        {
            // NoPermissionShow and NoPermissionTip are also set separately. The tip text is not
            // cleared or filled when the flag changes.
            get { return noPermissionShow; }
            set { noPermissionShow = value; }
        }

        /// <summary>
        /// 无权限提示语句
        /// </summary>
        public string NoPermissionTip
        {
            get { return noPermissionTip; }
            set { noPermissionTip = value; }
        }

        //modeId
        public string modeId
        {
            get { return _modeId; }
            set { _modeId = value; }
        }

        //modeName
        public string modeName
        {
            get { return _modeName; }
            set { _modeName = value; }
        }

        //serieId
        public string SerieId
        {
            get { return serieId; }
            set { serieId = value; }
        }

        //SerieName
        public string SerieName
        {
            get { return serieName; }
            set { serieName = value; }
        }

        public string DescEx
        {
            get
            {
                // Picks a display name by falling back to FileName. With Name "Door panel" the
                // result is "Door panel". With Name null or "" and FileName "part01" the result is
                // "part01".
                string result = "";
                // IsNullOrEmpty does not trim, so a Name of only spaces counts as present and is
                // returned as it is. If both Name and FileName are null, the result is null, not
                // the initial "".
                if (string.IsNullOrEmpty(this.Name))
                {
                    result = this.FileName;
                }
                else
                {
                    result = this.Name;
                }
                return result;
            }
        }

        #region 碰撞

        /// <summary>
        /// 校对包id,外链用
        /// </summary>
        public string SourceId
        {
            get { return sourceId; }
            set { sourceId = value; }
        }

        /// <summary>
        /// 车型no
        /// </summary>
        public string SourceNo
        {
            get { return sourceNo; }
            set { sourceNo = value; }
        }

        /// <summary>
        /// 校对包类型
        /// </summary>
        public int SourceType
        {
            // A value type, so it reads 0 until assigned. Code that gives 0 a meaning cannot tell
            // it apart from "never set".
            get { return sourceType; }
            set { sourceType = value; }
        }

        /// <summary>
        /// carMode文件ids
        /// </summary>
        public List<string> CarFileIds
        {
            // Starts as null. Readers must check for null before enumerating unless the loader
            // always assigns a list.
            get { return carfileids; }
            set { carfileids = value; }
        }

        /// <summary>
        /// carmode的id
        /// </summary>
        public List<string> CarModeIds
        {
            get { return carmodeids; }
            set { carmodeids = value; }
        }

        #endregion

        #region 校对分析

        /// <summary>
        /// 总长文本
        /// </summary>
        public string lenText
        {
            // Stored text, not a formatted copy of len. Updating len leaves lenText unchanged.
            get { return _lenText; }
            set { _lenText = value; }
        }

        /// <summary>
        /// 总长
        /// </summary>
        public double len
        {
            get { return _len; }
            set { _len = value; }
        }

        /// <summary>
        /// 展示数
        /// </summary>
        public int views
        {
            // The review counts default to 0 and accept negative values, because the setters
            // assign without checks.
            get { return _views; }
            set { _views = value; }
        }

        /// <summary>
        /// 切割数
        /// </summary>
        public int cuts
        {
            get { return _cuts; }
            set { _cuts = value; }
        }

        /// <summary>
        /// 评论数
        /// </summary>
        public int comments
        {
            get { return _comments; }
            set { _comments = value; }
        }
        /// <summary>
        /// 评论比率
        /// </summary>
        public double commentRate
        {
            // Stored as given rather than computed from comments and views. It stays as the loader
            // set it even if those counts change.
            get { return _commentRate; }
            set { _commentRate = value; }
        }
        /// <summary>
        /// 最新评论
        /// </summary>
        public string comment
        {
            // Holds a single comment string, separate from the comments count.
            get { return _comment; }
            set { _comment = value; }
        }
        /// <summary>
        /// 评分
        /// </summary>
        public double score
        {
            // Stored exactly as supplied. No range or rounding is applied here.
            get { return _score; }
            set { _score = value; }
        }

        #endregion

        #endregion
    }
}
