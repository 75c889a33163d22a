namespace Business.Entity.VehiclePicture
{
    using GalaSoft.MvvmLight;
    using System;
    using System.Windows.Media.Imaging;

    /// <summary>
    /// 车辆相册实体类（继承自ObservableObject）
    /// </summary>
    public class VehiclePictureEntity : ObservableObject
    {
        /// <summary>
        /// 账户名
        /// </summary>
        private string _account;

        /// <summary>
        /// 手机号
        /// </summary>
        private string _accountMobile;

        /// <summary>
        /// 邮箱
        /// </summary>
        private string _accountEmail;

        /// <summary>
        /// 标准化账户名
        /// </summary>
        private string _normalizedAccount;

        /// <summary>
        /// 标准化邮箱
        /// </summary>
        private string _normalizedEmail;

        /// <summary>
        /// 客户名称
        /// </summary>
        private string _customerName;

        /// <summary>
        /// 门店名称
        /// </summary>
        private string _shopName;

        /// <summary>
        /// 联系人
        /// </summary>
        private string _linkman;

        /// <summary>
        /// 联系电话
        /// </summary>
        private string _mobile;

        /// <summary>
        /// 邮箱地址
        /// </summary>
        private string _email;

        /// <summary>
        /// 缩略图URL
        /// </summary>
        private string _thumbnail;

        /// <summary>
        /// 缩略图BitmapImage对象
        /// </summary>
        private BitmapImage thumbnailex;

        /// <summary>
        /// 是否可编辑
        /// </summary>
        private string _canEdit;

        /// <summary>
        /// 来源文本
        /// </summary>
        private string _sourceText;

        /// <summary>
        /// 编号
        /// </summary>
        private string _no;

        /// <summary>
        /// 标题
        /// </summary>
        private string _title;

        /// <summary>
        /// 分类ID
        /// </summary>
        private string _categoryId;

        /// <summary>
        /// 分类名称
        /// </summary>
        private string _categoryName;

        /// <summary>
        /// 品牌ID
        /// </summary>
        private string _brandId;

        /// <summary>
        /// 品牌名称
        /// </summary>
        private string _brandName;

        /// <summary>
        /// 系列ID
        /// </summary>
        private string _serieId;

        /// <summary>
        /// 系列名称
        /// </summary>
        private string _serieName;

        /// <summary>
        /// 年份类型
        /// </summary>
        private string _yearType;

        /// <summary>
        /// 车型ID
        /// </summary>
        private string _modeId;

        /// <summary>
        /// 车型名称
        /// </summary>
        private string _modeName;

        /// <summary>
        /// 零件代码
        /// </summary>
        private string _partCode;

        /// <summary>
        /// 零件名称
        /// </summary>
        private string _partName;

        /// <summary>
        /// MD5校验值
        /// </summary>
        private string _md5;

        /// <summary>
        /// 地区
        /// </summary>
        private string _area;

        /// <summary>
        /// 来源
        /// </summary>
        private string _source;

        /// <summary>
        /// 来源编号
        /// </summary>
        private string _sourceNo;

        /// <summary>
        /// 分享密码
        /// </summary>
        private string _sharePwd;

        /// <summary>
        /// 设置项
        /// </summary>
        private string _setting;

        /// <summary>
        /// 备注
        /// </summary>
        private string _remark;

        /// <summary>
        /// 成员ID
        /// </summary>
        private string _memberId;

        /// <summary>
        /// 客户ID
        /// </summary>
        private string _customerId;

        /// <summary>
        /// 照片数据
        /// </summary>
        private string _data;

        /// <summary>
        /// 状态码
        /// </summary>
        private int _status;

        /// <summary>
        /// 是否可审核
        /// </summary>
        private bool _canAudit;

        /// <summary>
        /// 是否可取消审核
        /// </summary>
        private bool _canAuditCancel;

        /// <summary>
        /// 是否可发布
        /// </summary>
        private bool _canPublish;

        /// <summary>
        /// 是否可取消发布
        /// </summary>
        private bool _canPublishCancel;

        /// <summary>
        /// 是否可删除
        /// </summary>
        private bool _canDelete;

        /// <summary>
        /// 状态文本描述
        /// </summary>
        private string _statusText;

        /// <summary>
        /// 照片ID
        /// </summary>
        private string _photoId;

        /// <summary>
        /// 创建时间
        /// </summary>
        private DateTime _creationTime;

        /// <summary>
        /// 最后更新ID
        /// </summary>
        private string _lastId;

        /// <summary>
        /// 最后更新时间
        /// </summary>
        private DateTime _lastTime;

        /// <summary>
        /// 租户ID
        /// </summary>
        private string _tenantId;

        /// <summary>
        /// 获取或设置账户名
        /// </summary>
        public string account { get => _account; set => Set(ref _account, value); }

        /// <summary>
        /// 手机号
        /// </summary>
        public string accountMobile { get => _accountMobile; set => Set(ref _accountMobile, value); }

        /// <summary>
        /// 邮箱
        /// </summary>
        public string accountEmail { get => _accountEmail; set => Set(ref _accountEmail, value); }

        /// <summary>
        /// 标准化账户名
        /// </summary>
        public string normalizedAccount { get => _normalizedAccount; set => Set(ref _normalizedAccount, value); }

        /// <summary>
        /// 标准化邮箱
        /// </summary>
        public string normalizedEmail { get => _normalizedEmail; set => Set(ref _normalizedEmail, value); }

        /// <summary>
        /// 客户名称
        /// </summary>
        public string customerName { get => _customerName; set => Set(ref _customerName, value); }

        /// <summary>
        /// 门店名称
        /// </summary>
        public string shopName { get => _shopName; set => Set(ref _shopName, value); }

        /// <summary>
        /// 联系人
        /// </summary>
        public string linkman { get => _linkman; set => Set(ref _linkman, value); }

        /// <summary>
        /// 联系电话
        /// </summary>
        public string mobile { get => _mobile; set => Set(ref _mobile, value); }

        /// <summary>
        /// 邮箱地址
        /// </summary>
        public string email { get => _email; set => Set(ref _email, value); }

        /// <summary>
        /// 缩略图URL
        /// </summary>
        public string thumbnail { get => _thumbnail; set => Set(ref _thumbnail, value); }

        /// <summary>
        /// 缩略图BitmapImage对象
        /// </summary>
        public BitmapImage ThumbnailEx { get => thumbnailex; set => Set(ref thumbnailex, value); }

        /// <summary>
        /// 是否可编辑
        /// </summary>
        public string canEdit { get => _canEdit; set => Set(ref _canEdit, value); }

        /// <summary>
        /// 来源文本
        /// </summary>
        public string sourceText { get => _sourceText; set => Set(ref _sourceText, value); }

        /// <summary>
        /// 编号
        /// </summary>
        public string no { get => _no; set => Set(ref _no, value); }

        /// <summary>
        /// 标题
        /// </summary>
        public string title { get => _title; set => Set(ref _title, value); }

        /// <summary>
        /// 分类ID
        /// </summary>
        public string categoryId { get => _categoryId; set => Set(ref _categoryId, value); }

        /// <summary>
        /// 分类名称
        /// </summary>
        public string categoryName { get => _categoryName; set => Set(ref _categoryName, value); }

        /// <summary>
        /// 品牌ID
        /// </summary>
        public string brandId { get => _brandId; set => Set(ref _brandId, value); }

        /// <summary>
        /// 品牌名称
        /// </summary>
        public string brandName { get => _brandName; set => Set(ref _brandName, value); }

        /// <summary>
        /// 系列ID
        /// </summary>
        public string serieId { get => _serieId; set => Set(ref _serieId, value); }

        /// <summary>
        /// 系列名称
        /// </summary>
        public string serieName { get => _serieName; set => Set(ref _serieName, value); }

        /// <summary>
        /// 年份类型
        /// </summary>
        public string yearType { get => _yearType; set => Set(ref _yearType, value); }

        /// <summary>
        /// 车型ID
        /// </summary>
        public string modeId { get => _modeId; set => Set(ref _modeId, value); }

        /// <summary>
        /// 车型名称
        /// </summary>
        public string modeName { get => _modeName; set => Set(ref _modeName, value); }

        /// <summary>
        /// 零件代码
        /// </summary>
        public string partCode { get => _partCode; set => Set(ref _partCode, value); }

        /// <summary>
        /// 零件名称
        /// </summary>
        public string partName { get => _partName; set => Set(ref _partName, value); }

        /// <summary>
        /// MD5校验值
        /// </summary>
        public string md5 { get => _md5; set => Set(ref _md5, value); }

        /// <summary>
        /// 地区
        /// </summary>
        public string area { get => _area; set => Set(ref _area, value); }

        /// <summary>
        /// 来源
        /// </summary>
        public string source { get => _source; set => Set(ref _source, value); }

        /// <summary>
        /// 来源编号
        /// </summary>
        public string sourceNo { get => _sourceNo; set => Set(ref _sourceNo, value); }

        /// <summary>
        /// 分享密码
        /// </summary>
        public string sharePwd { get => _sharePwd; set => Set(ref _sharePwd, value); }

        /// <summary>
        /// 设置项
        /// </summary>
        public string setting { get => _setting; set => Set(ref _setting, value); }

        /// <summary>
        /// 备注
        /// </summary>
        public string remark { get => _remark; set => Set(ref _remark, value); }

        /// <summary>
        /// 成员ID
        /// </summary>
        public string memberId { get => _memberId; set => Set(ref _memberId, value); }

        /// <summary>
        /// 客户ID
        /// </summary>
        public string customerId { get => _customerId; set => Set(ref _customerId, value); }

        /// <summary>
        /// 照片数据
        /// </summary>
        public string data { get => _data; set => Set(ref _data, value); }

        /// <summary>
        /// 状态码
        /// </summary>
        public int status { get => _status; set => Set(ref _status, value); }

        /// <summary>
        /// 是否可审核
        /// </summary>
        public bool canAudit { get => _canAudit; set => Set(ref _canAudit, value); }

        /// <summary>
        /// 是否可取消审核
        /// </summary>
        public bool canAuditCancel { get => _canAuditCancel; set => Set(ref _canAuditCancel, value); }

        /// <summary>
        /// 是否可发布
        /// </summary>
        public bool canPublish { get => _canPublish; set => Set(ref _canPublish, value); }

        /// <summary>
        /// 是否可取消发布
        /// </summary>
        public bool canPublishCancel { get => _canPublishCancel; set => Set(ref _canPublishCancel, value); }

        /// <summary>
        /// 是否可删除
        /// </summary>
        public bool canDelete { get => _canDelete; set => Set(ref _canDelete, value); }

        /// <summary>
        /// 状态文本描述
        /// </summary>
        public string statusText { get => _statusText; set => Set(ref _statusText, value); }

        /// <summary>
        /// 照片ID
        /// </summary>
        public string photoId { get => _photoId; set => Set(ref _photoId, value); }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime creationTime { get => _creationTime; set => Set(ref _creationTime, value); }

        /// <summary>
        /// 最后更新ID
        /// </summary>
        public string lastId { get => _lastId; set => Set(ref _lastId, value); }

        /// <summary>
        /// 最后更新时间
        /// </summary>
        public DateTime lastTime { get => _lastTime; set => Set(ref _lastTime, value); }

        /// <summary>
        /// 租户ID
        /// </summary>
        public string tenantId { get => _tenantId; set => Set(ref _tenantId, value); }

        /// <summary>
        /// 构造函数
        /// </summary>
        public VehiclePictureEntity() { }
    }
}
