/*
 * Holds one customer review as a bindable WPF record: the vehicle's brand, series and model, the
 * writer's account and workplace, the rating, votes and text, plus source and audit data. Most
 * properties wrap a private field with MVVM Light's Set, so a bound grid or form refreshes after
 * each real change. The three permission flags bypass Set and raise no notification. EvaluateVis
 * is worked out on every read from sourceType rather than stored. Paired values such as status and
 * statusName are filled independently; nothing here validates, normalizes or cross-checks them, so
 * whoever fills the record must keep them consistent.
 */
using System;
using System.Windows;
using GalaSoft.MvvmLight;

namespace Business.Entity.Comment.output;

/// <summary>
/// Inherits PropertyChanged and the Set helper from ObservableObject. Every property whose setter
/// calls Set notifies WPF bindings under its own name.
/// </summary>
public class CommentData : ObservableObject
{
	#region 评论
	/// <summary>
	/// Backing fields start at the CLR defaults until a setter runs: null for strings, 0 for ints
	/// and doubles, false for bools.
	/// </summary>
	private string _commentId;
	private string _brandId;
	private string _brandName;
	private string _brandLetter;
	private int _brandSort;
	private string _serieId;
	private string _serieName;
	private int _serieSort;
	private int _yearType;
	private string _modeId;
	private string _modeName;
	private string _account;
	private string _accountMobile;
	private string _accountEmail;
	private string _normalizedAccount;
	private string _normalizedEmail;
	private string _customerName;
	private string _shopName;
	private string _linkman;
	private string _mobile;
	private string _email;
	private string _partName;
	private string _groupId;
	private string _groupName;
	private string _tenantName;
	private string _currentTenantId;
	private string _title;
	private string _quoteId;
	private string _content;
	private bool _isShow;
	private int _grade;
	private double _rate;
	private int _support;
	private int _digg;
	private string _categoryId;
	private string _fileId;
	private string _partCode;
	private int _sourceType;
	private string _sourceId;
	private string _sourceNo;
	private string _customerId;
	private string _auditId;
	private string _flowDes;
	private int _status;
	private string _tenantId;
	private string _categoryName;
	private bool _canAudit;

	/// <summary>
	/// 判断是否能审核
	/// </summary>
	public bool canAudit
	{
		get
		{
			return _canAudit;
		}
		// Plain assignment with no PropertyChanged. A view bound to canAudit keeps the value it
		// read when the binding was evaluated, so set this flag before the record is shown.
		set
		{
			_canAudit = value;
		}
	}

	private bool _canAuditCancel;

	/// <summary>
	/// 判断是否能反审核
	/// </summary>
	public bool canAuditCancel
	{
		get
		{
			return _canAuditCancel;
		}
		// Like canAudit, this setter raises no notification. It is independent of canAudit, so
		// both can be true or false at the same time.
		set
		{
			_canAuditCancel = value;
		}
	}

	private bool _canDelete;

	/// <summary>
	/// 判断是否能删除
	/// </summary>
	public bool canDelete
	{
		get
		{
			return _canDelete;
		}
		// Raises no notification either. Whether deletion is allowed must be decided and assigned
		// before binding.
		set
		{
			_canDelete = value;
		}
	}


	/// <summary>
	/// Backing fields for the display texts and audit fields that follow, plus the record's own id
	/// and its timestamps.
	/// </summary>
	private string _sourceTypeName;
	private string _statusName;
	private string _editStatus;
	private int _userLevel;
	private string _userLevelName;
	private string _timeStr;
	private int _type;
	private string _id;
	private DateTime _creationTime;
	private string _lastId;
	private DateTime _lastTime;

	/// <summary>
	/// 评论Id
	/// </summary>
	public string commentId
	{
		get
		{
			return _commentId;
		}
		set
		{
			// Set compares the old and new value with the default equality for the type. It writes
			// the field and raises PropertyChanged("commentId") only when they differ. Assigning
			// the same string twice therefore fires a single event, and the lambda ties the event
			// name to the property so a rename keeps them in step.
			Set(() => commentId, ref _commentId, value);
		}
	}

	/// <summary>
	/// BrandId
	/// </summary>
	public string brandId
	{
		get
		{
			return _brandId;
		}
		set
		{
			Set(() => brandId, ref _brandId, value);
		}
	}

	/// <summary>
	/// 品牌
	/// </summary>
	public string brandName
	{
		get
		{
			return _brandName;
		}
		set
		{
			Set(() => brandName, ref _brandName, value);
		}
	}

	/// <summary>
	/// 品牌首字母
	/// </summary>
	public string brandLetter
	{
		get
		{
			return _brandLetter;
		}
		set
		{
			Set(() => brandLetter, ref _brandLetter, value);
		}
	}

	/// <summary>
	/// 品牌排序
	/// </summary>
	public int brandSort
	{
		get
		{
			return _brandSort;
		}
		set
		{
			// Stored as given. An unset sort value reads 0, so unsorted brands tie with any brand
			// whose sort really is 0.
			Set(() => brandSort, ref _brandSort, value);
		}
	}

	/// <summary>
	/// 系列
	/// </summary>
	public string serieId
	{
		get
		{
			return _serieId;
		}
		set
		{
			Set(() => serieId, ref _serieId, value);
		}
	}

	/// <summary>
	/// 系列
	/// </summary>
	public string serieName
	{
		get
		{
			return _serieName;
		}
		set
		{
			Set(() => serieName, ref _serieName, value);
		}
	}

	/// <summary>
	/// 系列排序
	/// </summary>
	public int serieSort
	{
		get
		{
			return _serieSort;
		}
		set
		{
			Set(() => serieSort, ref _serieSort, value);
		}
	}

	/// <summary>
	/// 年款
	/// </summary>
	public int yearType
	{
		get
		{
			return _yearType;
		}
		set
		{
			// Any int is accepted, and 0 means it was never assigned.
			Set(() => yearType, ref _yearType, value);
		}
	}

	/// <summary>
	/// 车型
	/// </summary>
	public string modeId
	{
		get
		{
			return _modeId;
		}
		set
		{
			Set(() => modeId, ref _modeId, value);
		}
	}

	/// <summary>
	/// 车型
	/// </summary>
	public string modeName
	{
		get
		{
			return _modeName;
		}
		set
		{
			Set(() => modeName, ref _modeName, value);
		}
	}

	/// <summary>
	/// 账号
	/// </summary>
	public string account
	{
		get
		{
			return _account;
		}
		set
		{
			Set(() => account, ref _account, value);
		}
	}

	/// <summary>
	/// 手机号
	/// </summary>
	public string accountMobile
	{
		get
		{
			return _accountMobile;
		}
		set
		{
			Set(() => accountMobile, ref _accountMobile, value);
		}
	}

	/// <summary>
	/// 邮箱
	/// </summary>
	public string accountEmail
	{
		get
		{
			return _accountEmail;
		}
		set
		{
			Set(() => accountEmail, ref _accountEmail, value);
		}
	}

	/// <summary>
	/// 规范化账号
	/// </summary>
	public string normalizedAccount
	{
		get
		{
			return _normalizedAccount;
		}
		set
		{
			// Kept exactly as supplied. This class does no normalizing of its own, so the value
			// can differ from account if the caller does not derive it.
			Set(() => normalizedAccount, ref _normalizedAccount, value);
		}
	}

	/// <summary>
	/// 规范化邮件
	/// </summary>
	public string normalizedEmail
	{
		get
		{
			return _normalizedEmail;
		}
		set
		{
			Set(() => normalizedEmail, ref _normalizedEmail, value);
		}
	}

	/// <summary>
	/// 客户姓名
	/// </summary>
	public string customerName
	{
		get
		{
			return _customerName;
		}
		set
		{
			Set(() => customerName, ref _customerName, value);
		}
	}

	/// <summary>
	/// 商家名称
	/// </summary>
	public string shopName
	{
		get
		{
			return _shopName;
		}
		set
		{
			Set(() => shopName, ref _shopName, value);
		}
	}

	/// <summary>
	/// 联系人
	/// </summary>
	public string linkman
	{
		get
		{
			return _linkman;
		}
		set
		{
			Set(() => linkman, ref _linkman, value);
		}
	}

	/// <summary>
	/// 手机
	/// </summary>
	public string mobile
	{
		get
		{
			return _mobile;
		}
		set
		{
			Set(() => mobile, ref _mobile, value);
		}
	}

	/// <summary>
	/// 邮件
	/// </summary>
	public string email
	{
		get
		{
			return _email;
		}
		set
		{
			Set(() => email, ref _email, value);
		}
	}

	/// <summary>
	/// 部门
	/// </summary>
	public string partName
	{
		get
		{
			return _partName;
		}
		set
		{
			Set(() => partName, ref _partName, value);
		}
	}

	/// <summary>
	/// 部门Id
	/// </summary>
	public string groupId
	{
		get
		{
			return _groupId;
		}
		set
		{
			Set(() => groupId, ref _groupId, value);
		}
	}

	/// <summary>
	/// 部门
	/// </summary>
	public string groupName
	{
		get
		{
			return _groupName;
		}
		set
		{
			Set(() => groupName, ref _groupName, value);
		}
	}

	/// <summary>
	/// 租户名称
	/// </summary>
	public string tenantName
	{
		get
		{
			return _tenantName;
		}
		set
		{
			Set(() => tenantName, ref _tenantName, value);
		}
	}

	/// <summary>
	/// 用户租户
	/// </summary>
	public string currentTenantId
	{
		get
		{
			return _currentTenantId;
		}
		set
		{
			Set(() => currentTenantId, ref _currentTenantId, value);
		}
	}

	/// <summary>
	/// 评价标题
	/// </summary>
	public string title
	{
		get
		{
			return _title;
		}
		set
		{
			Set(() => title, ref _title, value);
		}
	}

	/// <summary>
	/// 对应AuditId
	/// </summary>
	public string quoteId
	{
		get
		{
			return _quoteId;
		}
		set
		{
			Set(() => quoteId, ref _quoteId, value);
		}
	}

	/// <summary>
	/// 评论内容
	/// </summary>
	public string content
	{
		get
		{
			return _content;
		}
		set
		{
			Set(() => content, ref _content, value);
		}
	}

	/// <summary>
	/// 是否显示
	/// </summary>
	public bool isShow
	{
		get
		{
			return _isShow;
		}
		set
		{
			// Only raises isShow's own notification. It plays no part in EvaluateVis, which looks
			// at sourceType alone.
			Set(() => isShow, ref _isShow, value);
		}
	}

	/// <summary>
	/// 评价
	/// </summary>
	public int grade
	{
		get
		{
			return _grade;
		}
		set
		{
			// Accepted without a range check. It is stored separately from rate, so changing one
			// leaves the other untouched.
			Set(() => grade, ref _grade, value);
		}
	}

	/// <summary>
	/// 打分
	/// </summary>
	public double rate
	{
		get
		{
			return _rate;
		}
		set
		{
			// A double compared by value in Set. Writing 4.5 over 4.5 raises nothing, while any
			// change in the fractional part does.
			Set(() => rate, ref _rate, value);
		}
	}

	/// <summary>
	/// 支持
	/// </summary>
	public int support
	{
		get
		{
			return _support;
		}
		set
		{
			Set(() => support, ref _support, value);
		}
	}

	/// <summary>
	/// 反对
	/// </summary>
	public int digg
	{
		get
		{
			return _digg;
		}
		set
		{
			// Kept apart from support. Neither count is checked for sign or adjusted when the
			// other changes.
			Set(() => digg, ref _digg, value);
		}
	}

	/// <summary>
	/// 类别Id
	/// </summary>
	public string categoryId
	{
		get
		{
			return _categoryId;
		}
		set
		{
			Set(() => categoryId, ref _categoryId, value);
		}
	}

	/// <summary>
	/// 评论来源类别
	/// </summary>
	public string fileId
	{
		get
		{
			return _fileId;
		}
		set
		{
			Set(() => fileId, ref _fileId, value);
		}
	}

	/// <summary>
	/// 编号
	/// </summary>
	public string partCode
	{
		get
		{
			return _partCode;
		}
		set
		{
			Set(() => partCode, ref _partCode, value);
		}
	}

	/// <summary>
	/// 引用类型
	/// </summary>
	public int sourceType
	{
		get
		{
			return _sourceType;
		}
		set
		{
			// Also drives EvaluateVis, but Set raises PropertyChanged only for "sourceType". A
			// view bound to EvaluateVis does not re-read it when this changes after binding.
			// sourceTypeName is not updated from here either.
			Set(() => sourceType, ref _sourceType, value);
		}
	}

	/// <summary>
	/// 引用Id
	/// </summary>
	public string sourceId
	{
		get
		{
			return _sourceId;
		}
		set
		{
			Set(() => sourceId, ref _sourceId, value);
		}
	}

	/// <summary>
	/// 引用编码
	/// </summary>
	public string sourceNo
	{
		get
		{
			return _sourceNo;
		}
		set
		{
			Set(() => sourceNo, ref _sourceNo, value);
		}
	}

	/// <summary>
	/// 客户Id
	/// </summary>
	public string customerId
	{
		get
		{
			return _customerId;
		}
		set
		{
			Set(() => customerId, ref _customerId, value);
		}
	}

	/// <summary>
	/// AuditId
	/// </summary>
	public string auditId
	{
		get
		{
			return _auditId;
		}
		set
		{
			Set(() => auditId, ref _auditId, value);
		}
	}

	/// <summary>
	/// 流程图
	/// </summary>
	public string flowDes
	{
		get
		{
			return _flowDes;
		}
		set
		{
			Set(() => flowDes, ref _flowDes, value);
		}
	}

	/// <summary>
	/// 审核状态
	/// </summary>
	public int status
	{
		get
		{
			return _status;
		}
		set
		{
			// The numeric status and the text in statusName are set separately. Changing one
			// leaves the other as it was, so both must be assigned together to stay consistent.
			Set(() => status, ref _status, value);
		}
	}

	/// <summary>
	/// 租户ID
	/// </summary>
	public string tenantId
	{
		get
		{
			return _tenantId;
		}
		set
		{
			Set(() => tenantId, ref _tenantId, value);
		}
	}

	/// <summary>
	/// 类别名称
	/// </summary>
	public string categoryName
	{
		get
		{
			return _categoryName;
		}
		set
		{
			Set(() => categoryName, ref _categoryName, value);
		}
	}


	/// <summary>
	/// 引用类型
	/// </summary>
	public string sourceTypeName
	{
		get
		{
			return _sourceTypeName;
		}
		set
		{
			Set(() => sourceTypeName, ref _sourceTypeName, value);
		}
	}

	/// <summary>
	/// 审核状态
	/// </summary>
	public string statusName
	{
		get
		{
			return _statusName;
		}
		set
		{
			Set(() => statusName, ref _statusName, value);
		}
	}

	/// <summary>
	/// 编辑状态
	/// </summary>
	public string editStatus
	{
		get
		{
			return _editStatus;
		}
		set
		{
			Set(() => editStatus, ref _editStatus, value);
		}
	}

	/// <summary>
	/// 用户等级
	/// </summary>
	public int userLevel
	{
		get
		{
			return _userLevel;
		}
		set
		{
			// Does not update userLevelName. The level number and its display text are filled
			// independently.
			Set(() => userLevel, ref _userLevel, value);
		}
	}

	/// <summary>
	/// 用户等级
	/// </summary>
	public string userLevelName
	{
		get
		{
			return _userLevelName;
		}
		set
		{
			Set(() => userLevelName, ref _userLevelName, value);
		}
	}

	/// <summary>
	/// 时间段
	/// </summary>
	public string timeStr
	{
		get
		{
			return _timeStr;
		}
		set
		{
			Set(() => timeStr, ref _timeStr, value);
		}
	}

	/// <summary>
	/// 属性
	/// </summary>
	public int type
	{
		get
		{
			return _type;
		}
		set
		{
			Set(() => type, ref _type, value);
		}
	}

	/// <summary>
	/// id
	/// </summary>
	public string id
	{
		get
		{
			return _id;
		}
		set
		{
			Set(() => id, ref _id, value);
		}
	}

	/// <summary>
	/// 创建时间
	/// </summary>
	public DateTime creationTime
	{
		get
		{
			return _creationTime;
		}
		set
		{
			// Reads DateTime.MinValue until assigned. Set compares the full DateTime value, so
			// only a different instant raises PropertyChanged.
			Set(() => creationTime, ref _creationTime, value);
		}
	}

	/// <summary>
	/// 修改人
	/// </summary>
	public string lastId
	{
		get
		{
			return _lastId;
		}
		set
		{
			Set(() => lastId, ref _lastId, value);
		}
	}

	/// <summary>
	/// 修改时间
	/// </summary>
	public DateTime lastTime
	{
		get
		{
			return _lastTime;
		}
		set
		{
			// Same default and comparison as creationTime. Nothing ties lastTime to lastId or
			// checks that it is later than creationTime.
			Set(() => lastTime, ref _lastTime, value);
		}
	}
	#endregion

	private string _customernameex;

	/// <summary>
	/// 客户姓名
	/// </summary>
	public string customerNameEx
	{
		get
		{
			return _customernameex;
		}
	}

	private string _titleex;

	/// <summary>
	/// 评论标题
	/// </summary>
	public string TitleEx
	{
		get
		{
			return _titleex;
		}
	}

	private string _gradeex;
	/// <summary>
	/// 评论打分
	/// </summary>
	public string GradeEx
	{
		get
		{
			return _gradeex;
		}
	}

	private string _contentex;
	/// <summary>
	/// 评论
	/// </summary>
	public string ContentEx
	{
		get
		{
			return _contentex;
		}
	}

	/// <summary>
	///  分数可视化
	/// </summary>
	public Visibility EvaluateVis
	{
		get
		{
			// Evaluated fresh on each read and never cached. With sourceType 1 the score area is
			// Visible. With 0, 2 or any other value it is Collapsed, which removes it from layout
			// instead of just hiding it.
			return this.sourceType == 1 ? Visibility.Visible : Visibility.Collapsed;
		}
	}
}
