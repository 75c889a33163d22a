using System;

namespace Business
{
    /// <summary>
    /// 租部管理
    /// </summary>
    public class TenantManage
    {
        /// <summary>
        /// 单例实现
        /// </summary>
        private static readonly Lazy<TenantManage> _single = new Lazy<TenantManage>(() => new TenantManage());

        /// <summary>
        /// 构造函数
        /// </summary>
        public TenantManage()
        {
        }

        /// <summary>
        /// 单例实例化
        /// </summary>
        public static TenantManage Instance => _single.Value;

        /// <summary>
        /// 配置参数
        /// </summary>
        private SettingOutput _setting;

        /// <summary>
        /// 配置参数
        /// </summary>
        public SettingOutput Setting => _setting;

        /// <summary>
        /// 加载租户基础信息
        /// </summary>
        public void Load()
        {
            // 加载租户配置参数
            _setting = BasicApis.SettingTenant();
        }
    }
}
