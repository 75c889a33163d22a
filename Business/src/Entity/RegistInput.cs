/*
 * Carries a merchant registration as an IInput request: contact and login details, verification
 * code, company and shop names, region, channel values, an agent coupon, an invite code, and
 * legal-terms and marketing consent. Newtonsoft.Json serializes it. Only the five consent
 * properties carry explicit JSON names; every other property keeps its C# name unless serializer
 * settings rename it.
 */
using System;
using Business.Interface;
using Newtonsoft.Json;


namespace Business.Entity
{
    /// <summary>
    /// The consent properties map to snake_case keys such as terms_accepted and
    /// marketing_opt_in_at, while Mobile, Password and the rest use their property names. A change
    /// to either naming scheme changes the request payload.
    /// </summary>
    public class RegistInput : IInput
    {
        #region 私有变量

        private string _mobile;
        private string _email;
        private string _password;
        private string _code;
        private string _name;
        private string _areaCode;
        private string _address;
        private string _region;
        private string _os;
        private string _device;
        private string _customerName;
        private string _linkman;
        private string _shopname;
        private string _couponCode;
        private string _couponSecret;
        private Guid _merchantId;
        private string _invite;
        private bool _termsAccepted;
        private DateTime? _termsAcceptedAt;
        private string _termsVersion;
        private bool _marketingOptIn;
        private DateTime? _marketingOptInAt;
        #endregion
        #region 公共变量

        /// <summary>
        /// 手机号码
        /// </summary>
        public string Mobile { get; set; }

        /// <summary>
        /// 邮箱（仅供查询用，原来默认为手机号）
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// 密码
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// 验证码
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// 参数无用默认为手机号
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 区号
        /// </summary>
        public string AreaCode { get; set; }

        /// <summary>
        /// 地址
        /// </summary>
        public string Address { get; set; }

        /// <summary>
        /// 省市区
        /// </summary>
        public string Region { get; set; }

        /// <summary>
        /// 移动端(渠道)参数os
        /// </summary>
        public string OS { get; set; }
        /// <summary>
        /// 移动端(渠道)参数device
        /// </summary>
        public string Device { get; set; }

        /// <summary>
        /// 公司名
        /// </summary>
        public string CustomerName { get; set; }

        /// <summary>
        /// 联系人姓名
        /// </summary>
        public string Linkman { get; set; }
        /// <summary>
        /// 店名
        /// </summary>
        public string ShopName { get; set; }

        /// <summary>
        /// 代理优惠券号码
        /// </summary>
        public string CouponCode { get; set; }

        /// <summary>
        /// 代理优惠券密码
        /// </summary>
        public string CouponSecret { get; set; }

        /// <summary>
        /// 商家ID
        /// </summary>
        public Guid MerchantId { get; set; }

        /// <summary>
        /// 邀请码
        /// </summary>
        public string Invite { get; set; }

        /// <summary>
        /// 是否接受法律条款
        /// </summary>
        [JsonProperty("terms_accepted")]
        public bool TermsAccepted { get; set; }

        /// <summary>
        /// 条款接受时间
        /// </summary>
        [JsonProperty("terms_accepted_at")]
        public DateTime? TermsAcceptedAt { get; set; }

        /// <summary>
        /// 条款版本
        /// </summary>
        [JsonProperty("terms_version")]
        public string TermsVersion { get; set; }

        /// <summary>
        /// 是否接收营销信息
        /// </summary>
        [JsonProperty("marketing_opt_in")]
        public bool MarketingOptIn { get; set; }

        /// <summary>
        /// 营销信息接收时间
        /// </summary>
        [JsonProperty("marketing_opt_in_at")]
        public DateTime? MarketingOptInAt { get; set; }



        #endregion

        /// <summary>
        /// The constructor sets nothing, so every string starts null, TermsAccepted and
        /// MarketingOptIn start false, both consent times start null and MerchantId starts as
        /// Guid.Empty. Nothing in the class ties a consent flag to its time. A caller that sets
        /// TermsAccepted to true must also set TermsAcceptedAt and TermsVersion itself, or the
        /// payload sends true alongside null values.
        /// </summary>
        public RegistInput()
        {

        }
        #region 序列化与反序列化

        #endregion
        #region 序列化

        #endregion
        #region 构造函数

        #endregion

    }
}
