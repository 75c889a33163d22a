/*
 * A bindable record for one uploaded vehicle file version: vehicle category, brand, series and
 * model, the file's name, checksum, tags and remark, status text, audit, publish and view rights,
 * usage counters, comments and score, a thumbnail, and the uploader. Every settable property
 * writes its private field through MVVM Light's Set, which compares the old and new values and
 * raises PropertyChanged only when they differ. The computed properties CreateDateDesc and
 * UpLoaderEx and the alias Md5 raise no notice under their own names. A binding to them refreshes
 * only when something re-reads the object, not when creationTime, uploader or fileMD5 is set. No
 * call order is needed.
 */
using GalaSoft.MvvmLight;
using System;
using System.Collections.Generic;
using System.Windows.Media.Imaging;

namespace Business.Entity.UserVersionData
{
    /// <summary>
    /// 采集数据
    /// </summary>
    public class UserVersionData : ObservableObject
    {
        private double _area;

        /// <summary>
        /// Stored as given; this class never derives areaText from area, so a caller that changes
        /// one must set the other itself.
        /// </summary>
        public double area
        {
            get { return this._area; }
            set
            {
                // Set uses the type's default equality, so assigning the same double (or an equal
                // string) raises no event; the name string must match the property name exactly or
                // bound views will not refresh.
                this.Set("area", ref this._area, value);
            }
        }

        private string _areaText;

        public string areaText
        {
            get { return this._areaText; }
            set
            {
                this.Set("areaText", ref this._areaText, value);
            }
        }

        private string _title;

        public string title
        {
            get { return this._title; }
            set
            {
                this.Set("title", ref this._title, value);
            }
        }

        private string _ucarid;

        public string ucarid
        {
            get { return this._ucarid; }
            set
            {
               this.Set("ucarid", ref this._ucarid, value);
            }
        }

        private string _categoryId;

        public string categoryId
        {
            get { return this._categoryId; }
            set
            {
                this.Set("categoryId", ref this._categoryId, value);
            }
        }

        private string _categoryName;

        public string categoryName
        {
            get { return this._categoryName; }
            set
            {
                this.Set("categoryName", ref this._categoryName, value);
            }
        }

        private string _brandId;

        public string brandId
        {
            get { return this._brandId; }
            set
            {
                this.Set("brandId", ref this._brandId, value);
            }
        }

        private string _brandName;

        public string brandName
        {
            get { return this._brandName; }
            set
            {
               this.Set("brandName", ref this._brandName, value);
            }
        }

        private string _serieId;

        public string serieId
        {
            get { return this._serieId; }
            set
            {
                this.Set("serieId", ref this._serieId, value);
            }
        }

        private string _serieName;

        public string serieName
        {
            get { return this._serieName; }
            set
            {
                this.Set("serieName", ref this._serieName, value);
            }
        }

        /// <summary>
        /// An int, so an object built with the empty constructor reports 0 here until a caller
        /// assigns a value.
        /// </summary>
        private int _yearType;

        public int yearType
        {
            get { return this._yearType; }
            set
            {
                this.Set("yearType", ref this._yearType, value);
            }
        }

        private string _modeId;

        public string modeId
        {
            get { return this._modeId; }
            set
            {
                this.Set("modeId", ref this._modeId, value);
            }
        }

        private string _modeName;

        public string modeName
        {
            get { return this._modeName; }
            set
            {
                this.Set("modeName", ref this._modeName, value);
            }
        }

        private string _fileId;

        public string fileId
        {
            get { return this._fileId; }
            set
            {
                this.Set("fileId", ref this._fileId, value);
            }
        }

        private string _partCode;

        public string partCode
        {
            get { return this._partCode; }
            set
            {
                this.Set("partCode", ref this._partCode, value);
            }
        }

        private string _partName;

        public string partName
        {
            get { return this._partName; }
            set
            {
                this.Set("partName", ref this._partName, value);
            }
        }

        private string _tags;

        public string tags
        {
            get { return this._tags; }
            set
            {
               this.Set("tags", ref this._tags, value);
            }
        }

        private string _fileName;

        public string fileName
        {
            get { return this._fileName; }
            set
            {
               this.Set("fileName", ref this._fileName, value);
            }
        }

        /// <summary>
        /// Md5 reads and writes this same field, so both names always hold one value.
        /// </summary>
        private string _fileMD5;

        public string fileMD5
        {
            get { return this._fileMD5; }
            set
            {
                this.Set("fileMD5", ref this._fileMD5, value);
            }
        }

        private string _remark;

        public string remark
        {
            get { return this._remark; }
            set
            {
               this.Set("remark", ref this._remark, value);
            }
        }

        private string _releaseTime;

        public string releaseTime
        {
            get { return this._releaseTime; }
            set
            {
               this.Set("releaseTime", ref this._releaseTime, value);
            }
        }

        private string _memberId;

        public string memberId
        {
            get { return this._memberId; }
            set
            {
                this.Set("memberId", ref this._memberId, value);
            }
        }

        private string _customerId;

        public string customerId
        {
            get { return this._customerId; }
            set
            {
              this.Set("customerId", ref this._customerId, value);
            }
        }

        /// <summary>
        /// Kept apart from statusText and statusname; none of the three is computed from another
        /// here.
        /// </summary>
        private int _status;

        public int status
        {
            get { return this._status; }
            set
            {
                this.Set("status", ref this._status, value);
            }
        }

        private string _statusText;

        public string statusText
        {
            get { return this._statusText; }
            set
            {
               this.Set("statusText", ref this._statusText, value);
            }
        }

        private string _memberName;

        public string memberName
        {
            get { return this._memberName; }
            set
            {
                this.Set("memberName", ref this._memberName, value);
            }
        }

        /// <summary>
        /// These flags are plain stored booleans set by whoever fills the object; this class
        /// applies no rule linking, say, canAudit and canAuditCancel.
        /// </summary>
        private bool _canAudit;

        public bool canAudit
        {
            get { return this._canAudit; }
            set
            {
                this.Set("canAudit", ref this._canAudit, value);
            }
        }

        private bool _canAuditCancel;

        public bool canAuditCancel
        {
            get { return this._canAuditCancel; }
            set
            {
                this.Set("canAuditCancel", ref this._canAuditCancel, value);
            }
        }

        private bool _canPublish;

        public bool canPublish
        {
            get { return this._canPublish; }
            set
            {
                this.Set("canPublish", ref this._canPublish, value);
            }
        }

        private bool _canPublishCancel;

        public bool canPublishCancel
        {
            get { return this._canPublishCancel; }
            set
            {
                this.Set("canPublishCancel", ref this._canPublishCancel, value);
            }
        }

        private bool _canDelete;

        public bool canDelete
        {
            get { return this._canDelete; }
            set
            {
                this.Set("canDelete", ref this._canDelete, value);
            }
        }

        private string _thumbnail;

        public string thumbnail
        {
            get { return this._thumbnail; }
            set
            {
                this.Set("thumbnail", ref this._thumbnail, value);
            }
        }

        /// <summary>
        /// Holds a loaded image, while thumbnail holds a string; setting thumbnail does not fill or
        /// clear this field.
        /// </summary>
        private BitmapImage thumbnailex;

        public BitmapImage ThumbnailEx
        {
            get
            {
                return this.thumbnailex;
            }
            set
            {
                // Reference comparison applies, so assigning a new BitmapImage object raises a
                // notice even if it shows the same picture.
                this.Set("ThumbnailEx", ref this.thumbnailex, value);
            }
        }

        private string _data;

        public string data
        {
            get { return this._data; }
            set
            {
                this.Set("data", ref this._data, value);
            }
        }

        private string _editStatus;

        public string editStatus
        {
            get { return this._editStatus; }
            set
            {
                this.Set("editStatus", ref this._editStatus, value);
            }
        }

        private bool _isEvveNorSubmit;

        public bool IsEvveNorSubmit
        {
            get { return this._isEvveNorSubmit; }
            set
            {
              this.Set("IsEvveNorSubmit", ref this._isEvveNorSubmit, value);
            }
        }

        private string _no;

        public string no
        {
            get { return this._no; }
            set
            {
                this.Set("no", ref this._no, value);
            }
        }

        /// <summary>
        /// This field and _sourceTypeValue (behind SourceType) are separate storage, as are
        /// _sourceNo and _sourceNumber, so writing one name never changes what the other returns.
        /// </summary>
        private int _sourceType;

        public int sourceType
        {
            get { return this._sourceType; }
            set
            {
                this.Set("sourceType", ref this._sourceType, value);
            }
        }

        private string _sourceNo;

        public string sourceNo
        {
            get { return this._sourceNo; }
            set
            {
                this.Set("sourceNo", ref this._sourceNo, value);
            }
        }

        private string _id;

        public string id
        {
            get { return this._id; }
            set
            {
                this.Set("id", ref this._id, value);
            }
        }

        /// <summary>
        /// Defaults to DateTime.MinValue, which CreateDateDesc treats as "no date" and turns into
        /// an empty string.
        /// </summary>
        private DateTime _creationTime;

        public DateTime creationTime
        {
            get { return this._creationTime; }
            set
            {
                this.Set("creationTime", ref this._creationTime, value);
            }
        }

        /// <summary>
        /// Computed on every read from creationTime and the clock. No notice is raised under this
        /// name, so a shown value stays the same until the binding reads it again.
        /// </summary>
        public string CreateDateDesc
        {
            get
            {
                // Read once into a local so that every check below uses the same value.
                var piclastTime = this.creationTime;
                // Any time before 2010-01-01, including the default MinValue, yields an empty
                // string and skips the age math.
                if (piclastTime < new DateTime(2010, 1, 1))
                    return "";
                //获取图片上传至当前的时间
                var lastTimeStamp = DateTime.Now.Ticks - piclastTime.Ticks;

                //如果上传时间少于一小时，至少应该是少于24小时
                if (lastTimeStamp < 3600L * 10000000)
                    return "";
                // One tick is 100 ns, so 3600L * 10000000 is one hour in ticks; the L suffix keeps
                // the products in long, which would overflow int. An age from one hour up to 24
                // hours returns the fixed one-day-ago text, so 5 hours reads as one day ago. A
                // creationTime in the future gives a negative age and falls into the empty-string
                // case above. Ticks are subtracted directly, so the DateTime Kind of creationTime
                // is ignored.
                if (lastTimeStamp < 3600L * 10000000 * 24)
                    return "一天前";

                //如果时间间隔大于一天小于一周，
                if (lastTimeStamp <= 3600L * 10000000 * 24 * 7)
                    return string.Format("{0}天前", lastTimeStamp / (3600L * 10000000 * 24));

                //如果时间间隔大于一周，
                if (lastTimeStamp <= 3600L * 10000000 * 24 * 30)
                    return string.Format("{0}周前", lastTimeStamp / (3600L * 10000000 * 24 * 7));

                //如果时间超过一月
                return (lastTimeStamp / (3600L * 10000000 * 24 * 30)).ToString() + "月前";
            }
        }

        private string _lastId;

        public string lastId
        {
            get { return this._lastId; }
            set
            {
                this.Set("lastId", ref this._lastId, value);
            }
        }

        private DateTime _lastTime;

        public DateTime lastTime
        {
            get { return this._lastTime; }
            set
            {
                this.Set("lastTime", ref this._lastTime, value);
            }
        }

        private string _tenantId;

        public string tenantId
        {
            get { return this._tenantId; }
            set
            {
                this.Set("tenantId", ref this._tenantId, value);
            }
        }

        private double _len;

        public double len
        {
            get { return this._len; }
            set
            {
                this.Set("len", ref this._len, value);
            }
        }

        private string _lenText;

        public string lenText
        {
            get { return this._lenText; }
            set
            {
                this.Set("lenText", ref this._lenText, value);
            }
        }

        private string customername;

        public string CustomerName
        {
            get { return this.customername; }
            set
            {
                this.Set("CustomerName", ref this.customername, value);
            }
        }

        private string _sourceId;

        public string SourceId
        {
            get { return this._sourceId; }
            set
            {
                this.Set("SourceId", ref this._sourceId, value);
            }
        }

        private string _sourceNumber;

        public string SourceNo
        {
            get { return this._sourceNumber; }
            set
            {
                this.Set("SourceNo", ref this._sourceNumber, value);
            }
        }

        private int _sourceTypeValue;

        public int SourceType
        {
            get { return this._sourceTypeValue; }
            set
            {
                this.Set("SourceType", ref this._sourceTypeValue, value);
            }
        }

        /// <summary>
        /// Set compares references, so adding to or removing from the same list raises no notice;
        /// only assigning a new list does.
        /// </summary>
        private List<string> carfileids;

        public List<string> CarFileIds
        {
            get { return this.carfileids; }
            set
            {
                this.Set("CarFileIds", ref this.carfileids, value);
            }
        }

        private List<string> carmodeids;

        public List<string> CarModeIds
        {
            get { return this.carmodeids; }
            set
            {
                this.Set("CarModeIds", ref this.carmodeids, value);
            }
        }

        private string _groupname;

        public string Groupname
        {
            get { return this._groupname; }
            set
            {
                this.Set("Groupname", ref this._groupname, value);
            }
        }

        private string _uploader;

        public string uploader
        {
            get { return this._uploader; }
            set
            {
                this.Set("uploader", ref this._uploader, value);
            }
        }

        /// <summary>
        /// Gives bindings an empty string instead of null, so bound text never shows a null
        /// uploader.
        /// </summary>
        public string UpLoaderEx
        {
            get
            {
                // Only null is replaced; an empty or whitespace uploader passes through unchanged.
                return uploader == null ? "" : uploader;
            }
        }

        private int _views;

        public int views
        {
            get { return this._views; }
            set
            {
                this.Set("views", ref this._views, value);
            }
        }

        private int _cuts;

        public int cuts
        {
            get { return this._cuts; }
            set
            {
                this.Set("cuts", ref this._cuts, value);
            }
        }

        private string _statusname;

        public string statusname
        {
            get { return this._statusname; }
            set
            {
                this.Set("statusname", ref this._statusname, value);
            }
        }

        private int _comments;

        public int comments
        {
            get { return this._comments; }
            set
            {
                this.Set("comments", ref this._comments, value);
            }
        }

        private double _commentRate;

        public double commentRate
        {
            get { return this._commentRate; }
            set
            {
                this.Set("commentRate", ref this._commentRate, value);
            }
        }

        private string _comment;

        public string comment
        {
            get { return this._comment; }
            set
            {
                this.Set("comment", ref this._comment, value);
            }
        }

        private double _score;

        public double score
        {
            get { return this._score; }
            set
            {
                this.Set("score", ref this._score, value);
            }
        }

        private bool canview;

        private bool canedit;

        public bool CanView
        {
            get { return this.canview; }
            set
            {
                this.Set("CanView", ref this.canview, value);
            }
        }

        public bool CanEdit
        {
            get { return this.canedit; }
            set
            {
                this.Set("CanEdit", ref this.canedit, value);
            }
        }

        private bool _canAllow;

        public bool CanAllow
        {
            get { return this._canAllow; }
            set
            {
                this.Set("CanAllow", ref this._canAllow, value);
            }
        }

        private bool _noPermissionShow;

        public bool NoPermissionShow
        {
            get { return this._noPermissionShow; }
            set
            {
                this.Set("NoPermissionShow", ref this._noPermissionShow, value);
            }
        }

        private string _noPermissionTip;

        public string NoPermissionTip
        {
            get { return this._noPermissionTip; }
            set
            {
                // Written by hand rather than with Set, with the same effect: string.Equals
                // compares by ordinal value and handles null on either side, so a repeat of the
                // current text raises no notice.
                if (string.Equals(this._noPermissionTip, value))
                    return;
                this._noPermissionTip = value;
                this.RaisePropertyChanged("NoPermissionTip");
            }
        }

        /// <summary>
        /// An alias for fileMD5 with no storage of its own. A write goes through the fileMD5
        /// setter, so the notice carries the name fileMD5, not Md5.
        /// </summary>
        public string Md5
        {
            get
            {
                return fileMD5;
            }
            set
            {
                fileMD5 = value;

            }
        }

        /// <summary>
        /// Leaves every field at its default: strings and lists null, numbers zero, flags false,
        /// and dates MinValue.
        /// </summary>
        public UserVersionData()
        {
        }
    }
}
