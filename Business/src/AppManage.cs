/*
 * Holds the application's host, product code, version, tenant number and merchant number as plain
 * get/set pairs. One lazily created shared instance is reached through Instance. Because the
 * constructor is public, new AppManage() makes a separate object whose values are not shared with
 * Instance.
 */
using System;

namespace Business
{
    /// <summary>
    /// 应用程序信息管理
    /// </summary>
    public class AppManage
    {
        /// <summary>
        /// 单例实现
        /// </summary>
        private static readonly Lazy<AppManage> _single = new Lazy<AppManage>(() => new AppManage());

        /// <summary>
        /// 构造函数
        /// </summary>
        public AppManage()
        {
        }

        /// <summary>
        /// 单例实例化
        /// </summary>
        public static AppManage Instance => _single.Value;

        /// <summary>
        /// 网站域名
        /// </summary>
        private string _host = Apis.Host;

        /// <summary>
        /// 产品代码
        /// </summary>
        private string _code;

        /// <summary>
        /// 产品版本
        /// </summary>
        private string _version;

        /// <summary>
        /// 租户编号
        /// </summary>
        private Guid _tenantId;

        /// <summary>
        /// 商户编号
        /// </summary>
        private Guid _merchantId;

        /// <summary>
        /// 网站域名
        /// </summary>
        public string Host
        {
            // The setters do no validation, so null or empty strings are stored as given.
            get { return _host; }
            set { _host = value; }
        }

        /// <summary>
        /// 产品代码
        /// </summary>
        public string Code
        {
            get { return _code; }
            set { _code = value; }
        }

        /// <summary>
        /// 产品版本
        /// </summary>
        public string Version
        {
            get { return _version; }
            set { _version = value; }
        }

        /// <summary>
        /// 租户编号
        /// </summary>
        public Guid TenantId
        {
            // TenantId and MerchantId are plain values with no link to tenant data loaded
            // elsewhere.
            get { return _tenantId; }
            set { _tenantId = value; }
        }

        /// <summary>
        /// 商户编号
        /// </summary>
        public Guid MerchantId
        {
            get { return _merchantId; }
            set { _merchantId = value; }
        }
    }
}
