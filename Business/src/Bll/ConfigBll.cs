/*
 * Holds tenant-level configuration. TenantBll fetches it with one parameterless GET and returns
 * the deserialized TenantInfo, or null when no data comes back. TenantInfo extends ClientInfo with
 * registration and feature switches stored as int flags, plus three string settings.
 * TenantInfoOutput is a separate three-field holder whose public property names differ from its
 * fields. Apart from TenantBll's single request, the classes here only carry data.
 */
using Common;
using Common.Http;
using System;
using Common.Model;
using System.Threading.Tasks;
using Business.Entity.Customer;
using System.Net;
using Common.Security;

namespace Business.Bll
{
    public class TenantBll
    {
        /// <summary>
        /// With the default mode, Lazy&lt;T&gt; builds the instance once even if several threads
        /// ask at the same time. Unlike the other Bll singletons, it is created on the first read
        /// of Instance.
        /// </summary>
        private static readonly Lazy<TenantBll> lazy = new Lazy<TenantBll>(() => new TenantBll());
        public static TenantBll Instance => lazy.Value;

        /// <summary>
        /// 查之企业信息
        /// </summary>
        /// <returns></returns>
        public TenantInfo GetInfo()
        {
            var result = new Result<TenantInfo>();
            Task.Current.Run(() =>
            {
                // Passes null to GetJson, so the request carries no arguments of its own.
                result = Apis.Basic_Tenant_Info.GetJson<TenantInfo>(null);

            }).AsyncWait(s => result.Message = s);

            return result.Data;
        }


    }


    /// <summary>
    /// Public names differ from their backing fields (Name over comName, Client over kfPhone, Agent
    /// over parterPhone). Serialization through the properties therefore uses the public names.
    /// </summary>
    public class TenantInfoOutput
    {
        /// <summary>
        /// 公司名称
        /// </summary>
        private string comName;
        public string Name
        {
            get { return comName; }
            set { comName = value; }
        }
        /// <summary>
        /// 客服电话
        /// </summary>
        private string kfPhone;
        public string Client
        {
            get { return kfPhone; }
            set { kfPhone = value; }
        }

        /// <summary>
        /// 代理商电话
        /// </summary>
        private string parterPhone;
        public string Agent
        {
            get { return parterPhone; }
            set { parterPhone = value; }
        }
    }
    /// <summary>
    /// 系统配置
    /// </summary>
    public class TenantInfo : ClientInfo
    {
        /// <summary>
        /// 开启邀请码  1关闭，2开启
        /// </summary>
        private int invite = 0;
        /// <summary>
        /// Starts at 0, which is neither the documented 1 (off) nor 2 (on). A value the server
        /// never sets will fail a check against either state.
        /// </summary>
        public int Invite
        {
            get { return invite; }
            set { invite = value; }
        }
        /// <summary>
        /// 手机注册   1关闭，2开启
        /// </summary>
        private int mobile = 0;
        /// <summary>
        /// Follows the same 1-off/2-on encoding as Invite, with 0 as the unset value.
        /// </summary>
        public int Mobile
        {
            get { return mobile; }
            set { mobile = value; }
        }
        /// <summary>
        /// 邮箱注册  1关闭，2开启
        /// </summary>
        private int email = 0;
        public int Email
        {
            get { return email; }
            set { email = value; }
        }
        /// <summary>
        /// 开启注册 1关闭，2开启
        /// </summary>
        private int regist = 0;
        /// <summary>
        /// Follows the same 1-off/2-on encoding and the same unset 0 as the flags above.
        /// </summary>
        public int Regist
        {
            get { return regist; }
            set { regist = value; }
        }
        /// <summary>
        /// 开启忘记密码 1关闭，2开启
        /// </summary>
        private int forget = 0;
        public int Forget
        {
            get { return forget; }
            set { forget = value; }
        }
        /// <summary>
        /// 开启优惠券 1关闭，2开启
        /// </summary>
        private int coupon = 0;
        public int Coupon
        {
            get { return coupon; }
            set { coupon = value; }
        }
        /// <summary>
        ///  "1代表强制无选项\r\n2代表强制有选项\r\n3代表不强制但是有选项\r\n4代表不强制且无选项",
        /// </summary>
        private int region = 0;
        /// <summary>
        /// The four documented modes combine whether a choice is forced with whether options are
        /// shown. For example, 1 is forced with no options and 4 is not forced with no options. 0
        /// is the unset starting value.
        /// </summary>
        public int Region
        {
            get { return region; }
            set { region = value; }
        }
        /// <summary>
        /// 注册时用户协议版本
        /// </summary>
        private string legalTermsVersion = "";
        /// <summary>
        /// Starts as an empty string rather than null, so it reads as "" until a caller or
        /// deserializer assigns something else.
        /// </summary>
        public string LegalTermsVersion
        {
            get { return legalTermsVersion; }
            set { legalTermsVersion = value; }
        }
        /// <summary>
        /// 开启缩略图  1开启 2关闭 默认关闭
        /// </summary>
        private int thumbnail = 0;
        /// <summary>
        /// Its documented encoding is the reverse of the registration flags: 1 means on and 2 off.
        /// The field starts at 0, so "off" only comes from the server actually sending 2.
        /// </summary>
        public int Thumbnail
        {
            get { return thumbnail; }
            set { thumbnail = value; }
        }
        /// <summary>
        /// 开启打印模式缩略图
        /// 开启打印图框缩略图 1开启 2关闭 默认关闭
        /// </summary>
        private int printThumbnail = 0;
        /// <summary>
        /// Uses the same reversed encoding as Thumbnail (1 on, 2 off), and also starts at 0.
        /// </summary>
        public int PrintThumbnail
        {
            get { return printThumbnail; }
            set { printThumbnail = value; }
        }

        /// <summary>
        /// 步骤选项（右键菜单）
        /// </summary>
        private string stepItems;
        /// <summary>
        /// Has no initializer, unlike LegalTermsVersion, so it stays null until assigned.
        /// </summary>
        public string StepItems
        {
            get { return stepItems; }
            set { stepItems = value; }
        }

        /// <summary>
        /// 避免互相引用参数传无上级
        /// </summary>
        private string settingAgent;
        public string SettingAgent
        {
            get { return settingAgent; }
            set { settingAgent = value; }
        }
    }
}
