/*
 * Builds a display model of the account balance from the cached package, which is stored as JSON
 * under the INI key BALANCE/BALANCEINFO and read into a BALANCETrans. LoadSurplus fills nearly
 * every backing field, turns the raw counts into display text through strParse, resolves the user
 * level text and finally overwrites Area with a computed remainder. Surplus and IsTimeOver call
 * LoadSurplus on first read when their fields are empty. EndTimeDesc, IsUnLimitArea and AreaDesc
 * depend on those fields, so they only give meaningful results after a load. LoadOrdinarySurplus
 * and LoadAlyLimitSurplus refresh smaller subsets from the same cache.
 */
using Business.Entity.Enum;
using Business.Entity.User.Enum;
using Common;
using Core;
using Newtonsoft.Json;
using SKIN.My.Properties;
using System;
using System.Reflection;

namespace Business.Entity
{
	public partial class BalanceEntity
	{
		/// <summary>
		/// Query service fetched anew by every Load method; only LoadSurplus uses it, and only when
		/// GameCoin is 999.
		/// </summary>
		private IFormatProvider ifp;

		/// <summary>
		/// Resource texts cached on first use. IsNullStr is what strParse output is compared
		/// against to detect an empty quota; TimeOverStr is the value IsTimeOver has once the
		/// account has expired.
		/// </summary>
		private string IsNullStr;

		private string VipSurplusStr;

		private string TimeOverStr;

		private EnumUserLevel _userLevel;

		private string accountId;

		private int bookType;

		private int chgPack;

		private string custId;

		private int dataLimit;

		private int gameCoin;

		private decimal area;

		private string ordinarysurplus;

		private string surplus;

		private int netSynFee;

		private string imagesLimitText;

		private string endtimedesc;

		private string surplusDesc;

		private string _timeDesc;

		private string unlimitDateText;

		private int usertype;

		private string timedesc;

		private string istimeover;

		private string istimeoverex;

		private int _archiveUse;

		private int _archiveLimit;

		private decimal alyArea;

		private int alyTimes;

		private DateTime appUnlimitDate;

		private DateTime appLimitDate;

		private string _alyLimitSurplus;

		private string _alyUnLimitSurplus;

		private int times;

		private DateTime gradeDate;

		private int grade;

		private string gradeDescText;

		public EnumUserLevel Userlevel
		{
			get;
			set;
		}

		/// <summary>
		/// Returns the enum's numeric value as text, e.g. "2", not the member name.
		/// </summary>
		public string UserLevelName
		{
			get
			{
				int userlevel = (int)Userlevel;
				return userlevel.ToString();
			}
		}

		public string userLevelText
		{
			get;
			set;
		}

		public int limitDay
		{
			get;
			set;
		}

		public int unLimitDay
		{
			get;
			set;
		}

		public string AccountId
		{
			get
			{
				return accountId;
			}
			set
			{
				accountId = value;
			}
		}

		public int Amount
		{
			get
			{
				try
				{
					// Unless the OrderSettingReservation resource is exactly "True", the result is
					// parseAmount(gameCoin)*10 minus the truncated parseArea(area)*1000. Otherwise
					// VIP users get (int)area - gameCoin and all others get gameCoin. Any
					// exception yields 0. The setter writes gameCoin only, so reading back does
					// not return the value that was set.
					if (!ConvertHelper.NullToEmpty(Resources.OrderSettingReservation).Equals("True"))
					{
						int amountValue = StringFormatHelper.parseAmount(gameCoin);
						decimal areaValue = StringFormatHelper.parseArea(area);
						return amountValue * 10 - (int)(areaValue * 1000m);
					}
					if (Userlevel.ToString().Equals(EnumUserLevel.VIP.ToString()))
					{
						return (int)area - gameCoin;
					}
					return gameCoin;
				}
				catch (Exception)
				{
					return 0;
				}
			}
			set
			{
				gameCoin = value;
			}
		}

		public int Integral
		{
			get;
			set;
		}

		public decimal Area
		{
			get
			{
				return area;
			}
			set
			{
				area = value;
			}
		}

		public string AreaDesc
		{
			get
			{
				if (IsNullStr == null)
				{
					IsNullStr = StringHelper.GetStrValueByReslib("Business.Entity.BalanceEntity.IsNullStr");
				}
				// imagesLimitText is set only by LoadSurplus, so it is loaded first; with no cached
				// package it stays null and the text is just "M".
				if (imagesLimitText == null) LoadSurplus();
				if (imagesLimitText == null || imagesLimitText.Equals(IsNullStr))
				{
					return imagesLimitText + "M";
				}
				if (IsUnLimitArea)
				{
					return imagesLimitText + "M " + UnLimitEndTimeDesc;
				}
				return imagesLimitText + "M " + EndTimeDesc;
			}
		}

		public string OrdinarySurplus => ordinarysurplus;

		public string Surplus
		{
			get
			{
				if (!string.IsNullOrEmpty(surplusDesc))
				{
					return surplusDesc;
				}
				// Lazy load: when surplusDesc is empty, LoadSurplus reads the cache and builds it.
				LoadSurplus();
				return surplusDesc;
			}
		}

		public int Times
		{
			get
			{
				return times;
			}
			set
			{
				times = value;
			}
		}

		public string limitDate
		{
			get
			{
				// Only for the level text equal to this literal, shows the time left until
				// appLimitDate. For example, 2 days 3 hours 15 minutes left gives "2天 3时 15分 "; if
				// the date has passed, the parts are negative. Every other level gets
				// appUnlimitDate as a short date.
				if (userLevelText == "新试用用户")
				{
					try
					{
						TimeSpan timeSpan = appLimitDate - DateTime.Now;
						return timeSpan.Days + "天 " + timeSpan.Hours + "时 " + timeSpan.Minutes + "分 ";
					}
					catch (Exception ex)
					{
						LogHelper.WriteErr(ex.Message, ex);
						MethodBase methodBase = MethodInfo.GetCurrentMethod();
						string fileName = methodBase.DeclaringType.Name + "." + methodBase.Name;
						WriteLog.Write(fileName, DateTime.Now, "调用进销存产品IERP_Client端接口:las.la0218.getLoginDesEncStr 原因:" + ex.Message + Environment.NewLine + "ERROR_StackTrace:" + ex.StackTrace);
						return string.Empty;
					}
				}
				return appUnlimitDate.ToShortDateString();
			}
			set
			{
				if (!string.IsNullOrEmpty(value))
				{
					// On a failed parse, TryParse leaves appUnlimitDate at DateTime.MinValue.
					DateTime.TryParse(value, out appUnlimitDate);
				}
			}
		}

		/// <summary>
		/// IsTimeOver is read before TimeOverStr is passed, so its lazy LoadSurplus fills
		/// TimeOverStr before the comparison.
		/// </summary>
		public string EndTimeDesc => !IsTimeOver.Equals(TimeOverStr) ? "到期时间：" + limitDate : "";

		public bool IsUnLimitArea
		{
			get
			{
				if (IsNullStr == null)
				{
					IsNullStr = StringHelper.GetStrValueByReslib("Business.Entity.BalanceEntity.IsNullStr");
				}
				// An expired account never counts as having unlimited area, whatever the image
				// limit text says.
				if (IsTimeOver.Equals(TimeOverStr))
				{
					return false;
				}
				return !imagesLimitText.Equals(IsNullStr);
			}
		}

		public bool IsUnLimitTimes => netSynFee > 0;

		public string UnLimitPackage
		{
			get
			{
				if (IsNullStr == null)
				{
					IsNullStr = StringHelper.GetStrValueByReslib("Business.Entity.BalanceEntity.IsNullStr");
				}
				// When dataLimit is 999, the getter shows the IsNullStr resource text instead of a
				// size.
				if (dataLimit == 999)
				{
					return IsNullStr;
				}
				return dataLimit + "M";
			}
			set
			{
				// Cuts everything from the first "M", so "500M" becomes 500. A leading "M" (index
				// 0) is not cut, and a failed parse sets dataLimit to 0.
				int index = value.IndexOf("M");
				if (index > 0)
				{
					value = value.Substring(0, index);
				}
				int.TryParse(value, out dataLimit);
			}
		}

		public string unlimitDate
		{
			get
			{
				return ConvertHelper.NullToEmpty(unlimitDateText);
			}
			set
			{
				DateTime defaultDate = new DateTime(2099, 9, 9, 0, 0, 0);
				// Empty input, and the short-date text of 2099-09-09, leave both the text and
				// appLimitDate unchanged. Other input is cut at "M" and parsed into appLimitDate,
				// then kept as the raw text.
				if (!string.IsNullOrEmpty(value) && value != defaultDate.ToShortDateString())
				{
					int index = value.IndexOf("M");
					if (index > 0)
					{
						value = value.Substring(0, index);
					}
					DateTime.TryParse(value, out appLimitDate);
					unlimitDateText = value;
				}
			}
		}

		public string UnLimitEndTimeDesc => IsUnLimitArea ? ("期限：" + limitDate.Replace("00:00:00", "")) : "";

		public string CustomerId
		{
			get;
			set;
		}

		public int UserType
		{
			get
			{
				return usertype;
			}
		}

		public string TimeDesc => _timeDesc;

		public string IsTimeOver
		{
			get
			{
				// Lazy load, as with Surplus: an empty istimeover triggers LoadSurplus.
				if (string.IsNullOrEmpty(istimeover))
				{
					LoadSurplus();
				}
				return istimeover;
			}
		}

		public string IsTimeOverEx => istimeoverex;

		public int archiveUse
		{
			get
			{
				return _archiveUse;
			}
			set
			{
				_archiveUse = value;
			}
		}

		public int archiveLimit
		{
			get
			{
				return _archiveLimit;
			}
			set
			{
				_archiveLimit = value;
			}
		}

		public string archiveDesc
		{
			get
			{
				// Above 2048 the units switch to G. For example, use 1536 and limit 4096 give
				// "1.50G / 4G", while use 300 and limit 1024 give "300.00M / 1024M".
				if (archiveLimit > 2048)
				{
					decimal usedG = Math.Round(archiveUse / 1024m, 2);
					string limitG = Math.Round(archiveLimit / 1024m, 0).ToString();
					return "资料库已用空间：" + usedG.ToString("f2") + "G / " + limitG + "G";
				}
				decimal usedM = Math.Round((decimal)archiveUse, 2);
				string limitM = Math.Round((decimal)archiveLimit, 0).ToString();
				return "资料库已用空间：" + usedM.ToString("f2") + "M / " + limitM + "M";
			}
		}

		public decimal AlyArea
		{
			get
			{
				return alyArea;
			}
			set
			{
				alyArea = value;
			}
		}

		public int AlyTimes
		{
			get
			{
				return alyTimes;
			}
			set
			{
				alyTimes = value;
			}
		}

		/// <summary>
		/// Shares gradeDate with GradeDate, so setting either one changes both.
		/// </summary>
		public DateTime AlyLimitDate
		{
			get
			{
				return gradeDate;
			}
			set
			{
				gradeDate = value;
			}
		}

		public DateTime AlyUnlimitDate
		{
			get
			{
				return appUnlimitDate;
			}
			set
			{
				appUnlimitDate = value;
			}
		}

		public int AlyLimitDay
		{
			get
			{
				// Today and past dates both give 0. Otherwise whole days are truncated: 2.7 days
				// left gives 2.
				if (gradeDate.Date == DateTime.Now.Date)
				{
					return 0;
				}
				if (gradeDate < DateTime.Now)
				{
					return 0;
				}
				return (int)(AlyLimitDate - DateTime.Now).TotalDays;
			}
		}

		public int AlyUnlimitDay
		{
			get
			{
				if (appUnlimitDate.Date == DateTime.Now.Date)
				{
					return 0;
				}
				if (appUnlimitDate < DateTime.Now)
				{
					return 0;
				}
				return (int)(AlyUnlimitDate - DateTime.Now).TotalDays;
			}
		}

		public System.Windows.Visibility AlyLimitVis
		{
			get
			{
				// Hidden in exactly the cases where AlyLimitDay returns 0.
				if (gradeDate.Date == DateTime.Now.Date || gradeDate < DateTime.Now)
				{
					return System.Windows.Visibility.Hidden;
				}
				return System.Windows.Visibility.Visible;
			}
		}

		public string AlyLimitSurplus
		{
			get
			{
				return _alyLimitSurplus;
			}
		}

		public string AlyUnLimitSurplus
		{
			get
			{
				return _alyUnLimitSurplus;
			}
		}

		public int Grade
		{
			get
			{
				return grade;
			}
			set
			{
				grade = value;
			}
		}

		public DateTime GradeDate
		{
			get
			{
				return gradeDate;
			}
			set
			{
				gradeDate = value;
			}
		}

		/// <summary>
		/// Reads and writes the same grade field as Grade.
		/// </summary>
		public int GradeDay
		{
			get
			{
				return grade;
			}
			set
			{
				grade = value;
			}
		}

		public string GradeDesc
		{
			get
			{
				// A date of today, whatever the time, reads as due in grade days. A past date
				// gives "已到期". A future date appends the date and time, e.g. "5天后到期 2030-01-06
				// 12:00".
				if (gradeDate.Date == DateTime.Now.Date)
				{
					return grade + "天后到期";
				}
				if (gradeDate < DateTime.Now)
				{
					return "已到期";
				}
				return grade + "天后到期 " + gradeDate.ToString("yyyy-MM-dd HH:mm");
			}
			set
			{
				gradeDescText = value;
			}
		}

		public void LoadSurplus(bool isInch = false)
		{
			IFPSConfigHelper configHelper = new IFPSConfigHelper();
			ifp = configHelper.GetService();
			if (string.IsNullOrEmpty(IsNullStr))
			{
				IsNullStr = StringHelper.GetStrValueByReslib("Business.Entity.BalanceEntity.IsNullStr");
			}
			if (string.IsNullOrEmpty(VipSurplusStr))
			{
				VipSurplusStr = StringHelper.GetStrValueByReslib("Business.Entity.BalanceEntity.VipSurplusStr");
			}
			if (string.IsNullOrEmpty(TimeOverStr))
			{
				TimeOverStr = StringHelper.GetStrValueByReslib("Business.Entity.BalanceEntity.TimeOverStr");
			}
			// Takes Userlevel as it is; the switch gives any value other than NewTime, Time and
			// TimeOver the VIP text.
			_userLevel = Userlevel;
			switch (_userLevel)
			{
			case EnumUserLevel.Time:
				userLevelText = StringHelper.GetStrValueByReslib("Business.Entity.BalanceEntity.Time");
				break;
			case EnumUserLevel.NewTime:
				userLevelText = StringHelper.GetStrValueByReslib("Business.Entity.BalanceEntity.NewTime");
				break;
			case EnumUserLevel.TimeOver:
				userLevelText = StringHelper.GetStrValueByReslib("Business.Entity.BalanceEntity.TimeOver");
				break;
			default:
				userLevelText = StringHelper.GetStrValueByReslib("Business.Entity.BalanceEntity.VIP");
				break;
			}
			string balanceInfo = LocalIniFile.GetStringValue("BALANCE", "BALANCEINFO");
			// A missing cache, or a response whose success flag is false, skips all field updates,
			// and Area ends at 0.
			BALANCETrans balanceTrans = JsonConvert.DeserializeObject<BALANCETrans>(balanceInfo);
			int result = 0;
			if (balanceTrans != null && balanceTrans.success)
			{
				bookType = balanceTrans.BookType;
				chgPack = balanceTrans.ChgPack;
				custId = balanceTrans.CustID;
				dataLimit = balanceTrans.DataLimit;
				gameCoin = balanceTrans.GameCoin;
				// area briefly holds ImagesLimit, but the final Area assignment replaces it with
				// result.
				area = balanceTrans.ImagesLimit;
				ordinarysurplus = strParse("GameCoin", balanceTrans.GameCoin.ToString());
				surplus = strParse("ImagesLimit", balanceTrans.ImagesLimit.ToString()) + "M";
				netSynFee = balanceTrans.NetSynFee;
				imagesLimitText = strParse("ImagesLimit", balanceTrans.ImagesLimit.ToString());
				endtimedesc = balanceTrans.InvalidDate.ToString();
				usertype = balanceTrans.IsInValid;
				timedesc = balanceTrans.KindDesc;
				istimeover = strParse("KindDesc", balanceTrans.KindDesc);
				istimeoverex = strParse("IsInValid", balanceTrans.IsInValid.ToString());
				_archiveUse = balanceTrans.ArchiveUse;
				_archiveLimit = balanceTrans.ArchiveLimit;
				surplusDesc = strParse("GameCoin", balanceTrans.GameCoin.ToString()) + "/" + strParse("ImagesLimit", balanceTrans.ImagesLimit.ToString()) + "M";
				alyArea = balanceTrans.AppImageChg;
				alyTimes = balanceTrans.AppNetnum;
				appUnlimitDate = balanceTrans.AppUnlimitDate;
				appLimitDate = balanceTrans.AppLimitDate;
				// For example, AppImageChg 50 and AppNetnum 20 give "50M/20次".
				_alyLimitSurplus = balanceTrans.AppImageChg.ToString() + "M/" + balanceTrans.AppNetnum + "次";
				if (balanceTrans.GameCoin != 999)
				{
					// Normally Area becomes ImagesLimit minus GameCoin, e.g. 500 - 200 = 300.
					result = balanceTrans.ImagesLimit - balanceTrans.GameCoin;
				}
				else
				{
					// When GameCoin is 999, counts theuserbase_ex rows whose companyid equals
					// custId. An empty answer gives result 1; a count above zero makes result 9999
					// and switches the level text to the Unlimited resource.
					var query = ifp.GetQueryModel<model_theuserbase_ex>().Table("theuserbase_ex");
					query.Field("count(companyid)");
					query.WhereEquals("companyid", custId).Limit(1);
					string obj = query.FindObject();
					if (string.IsNullOrEmpty(obj))
					{
						result = 1;
					}
					else
					{
						int amount = Convert.ToInt32(obj);
						if (amount > 0)
						{
							result = 9999;
							userLevelText = StringHelper.GetStrValueByReslib("Business.Entity.BalanceEntity.Unlimited");
						}
					}
				}
			}
			Area = result;
		}

		public void LoadOrdinarySurplus(bool isInch = false)
		{
			IFPSConfigHelper configHelper = new IFPSConfigHelper();
			ifp = configHelper.GetService();
			string balanceInfo = LocalIniFile.GetStringValue("BALANCE", "BALANCEINFO");
			BALANCETrans balanceTrans = JsonConvert.DeserializeObject<BALANCETrans>(balanceInfo);
			int result = 0;
			if (balanceTrans != null && balanceTrans.success)
			{
				ordinarysurplus = strParse("GameCoin", balanceTrans.GameCoin.ToString());
			}
			// Always sets Area to 0, because result is never changed here.
			Area = result;
		}

		public void LoadAlyLimitSurplus(bool isInch = false)
		{
			IFPSConfigHelper configHelper = new IFPSConfigHelper();
			ifp = configHelper.GetService();
			string balanceInfo = LocalIniFile.GetStringValue("BALANCE", "BALANCEINFO");
			BALANCETrans balanceTrans = JsonConvert.DeserializeObject<BALANCETrans>(balanceInfo);
			// Refreshes only the surplus texts and the app area, times and dates; the user level,
			// Area and expiry fields stay as they were.
			if (balanceTrans != null && balanceTrans.success)
			{
				surplus = strParse("ImagesLimit", balanceTrans.ImagesLimit.ToString()) + "M";
				surplusDesc = strParse("GameCoin", balanceTrans.GameCoin.ToString()) + "/" + strParse("ImagesLimit", balanceTrans.ImagesLimit.ToString()) + "M";
				alyArea = balanceTrans.AppImageChg;
				alyTimes = balanceTrans.AppNetnum;
				appUnlimitDate = balanceTrans.AppUnlimitDate;
				appLimitDate = balanceTrans.AppLimitDate;
				_alyLimitSurplus = balanceTrans.AppImageChg.ToString() + "M/" + balanceTrans.AppNetnum + "次";
			}
		}
	}
}
