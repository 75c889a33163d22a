/*
 * Holds one cut-pattern record as the client shows it: plain backing fields behind get/set
 * properties, plus read-only text properties built from title, area and the two timestamps for
 * display. It derives from ObservableObject, yet every setter writes its backing field only, so a
 * value changed after a view has bound to it does not refresh that view.
 */
using GalaSoft.MvvmLight;
using System;
using System.Collections.Generic;
using System.Windows.Media.Imaging;

namespace Business.Entity
{

    /// <summary>
    ///  客户端用户数据
    /// </summary>
    public class UserDataView : ObservableObject
    {
        string _id;
        string _customerName;
        string _customerShop;
        string _customerMobile;
        string _thumbnail;
        string _no, _title, _md5;
        double _area;
        string _areaText;
        string _setting;
        string _note;
        string _sharePwd;
        string _accountid;
        string _creatorId;
        System.DateTime _creationTime;
        System.DateTime _lastTime;
        /// <summary>
        /// Display image held apart from the thumbnail string; nothing in this class builds one
        /// from the other, so callers set each themselves.
        /// </summary>
        BitmapImage thumbnailex;
        bool canedit;
        string _categoryId;
        string _categoryName;
        string _brandId;
        string _brandName;
        string _serieId;
        string _serieName;
        int _yearType;
        string _modeId;
        string _modeName;
        string _partname;
        string _remark;
        string _sourceId;
        string _sourceNo;
        int _sourceType;
        /// <summary>
        /// Both id lists stay null until a caller assigns them; no list is created here.
        /// </summary>
        List<string> carfileids;
        List<string> carmodeids;
        double _length;
        string _lenText;

        public string id { get => _id; set => _id = value; }
        public string customerName { get => _customerName; set => _customerName = value; }
        public string customerShop { get => _customerShop; set => _customerShop = value; }
        public string customerMobile { get => _customerMobile; set => _customerMobile = value; }
        public string thumbnail { get => _thumbnail; set => _thumbnail = value; }
        public string no { get => _no; set => _no = value; }
        public string title { get => _title; set => _title = value; }
        /// <summary>
        /// Prefixed display title, e.g. title "A1" gives "鞋样-A1"; a null title gives "鞋样-".
        /// </summary>
        public string titleEx { get => string.Format("鞋样-{0}", this.title); }
        public string md5 { get => _md5; set => _md5 = value; }
        public double area { get => _area; set => _area = value; }
        /// <summary>
        /// The getter always formats area with the current culture, e.g. area 2.5 gives "2.5平方码"; a
        /// string passed to the setter is stored in _areaText but is not what the getter returns.
        /// </summary>
        public string areaText { get => string.Format("{0}平方码", area); set => _areaText = value; }
        public string setting { get => _setting; set => _setting = value; }
        public string note { get => _note; set => _note = value; }
        public string sharePwd { get => _sharePwd; set => _sharePwd = value; }
        public string accountid { get => _accountid; set => _accountid = value; }
        public string creatorId { get => _creatorId; set => _creatorId = value; }
        public System.DateTime creationTime { get => _creationTime; set => _creationTime = value; }
        public System.DateTime lastTime { get => _lastTime; set => _lastTime = value; }

        /// <summary>
        /// Shows the date part only; an unset creationTime (the DateTime default) reads
        /// "创建于:0001-01-01".
        /// </summary>
        public string CreateDateDesc => string.Format("创建于:{0:yyyy-MM-dd}", this.creationTime);

        /// <summary>
        /// Same format as CreateDateDesc, applied to lastTime.
        /// </summary>
        public string LastTimeDesc => string.Format("修改于:{0:yyyy-MM-dd}", this.lastTime);

        public BitmapImage ThumbnailEx { get => thumbnailex; set => thumbnailex = value; }

        public bool CanEdit { get => canedit; set => canedit = value; }

        public string categoryId { get => _categoryId; set => _categoryId = value; }

        public string categoryName { get => _categoryName; set => _categoryName = value; }
        public string brandId { get => _brandId; set => _brandId = value; }
        public string brandName { get => _brandName; set => _brandName = value; }
        public string serieId { get => _serieId; set => _serieId = value; }
        public string serieName { get => _serieName; set => _serieName = value; }
        public int yearType { get => _yearType; set => _yearType = value; }
        public string modeId { get => _modeId; set => _modeId = value; }
        public string modeName { get => _modeName; set => _modeName = value; }
        public string partname { get => _partname; set => _partname = value; }
        public string remark { get => _remark; set => _remark = value; }
        public string SourceId { get => _sourceId; set => _sourceId = value; }
        public string SourceNo { get => _sourceNo; set => _sourceNo = value; }
        /// <summary>
        /// Kept as a bare int; no values for it are defined in this class.
        /// </summary>
        public int SourceType { get => _sourceType; set => _sourceType = value; }
        public List<string> CarFileIds { get => carfileids; set => carfileids = value; }
        public List<string> CarModeIds { get => carmodeids; set => carmodeids = value; }
        /// <summary>
        /// Length is stored as a number, while lenText is a separately stored string that is not
        /// derived from it, unlike areaText, which is built from area.
        /// </summary>
        public double Length { get => _length; set => _length = value; }
        public string lenText { get => _lenText; set => _lenText = value; }
    }
}
