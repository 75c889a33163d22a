/*
 * Gives static, read-only access points to the computer, application, tenant, user and setting
 * managers. Each property returns its private static field, which holds that manager's single
 * instance.
 */
using Common;

namespace Business
{
    /// <summary>
    /// All members are static, so callers read values such as ApplicationCache.Tenant without
    /// creating an instance.
    /// </summary>
    public class ApplicationCache
    {
        /// <summary>
        /// 计算机信息
        /// </summary>
        private static ComputerManage _computer = ComputerManage.Instance;

        /// <summary>
        /// 应用程序信息
        /// </summary>
        private static AppManage _app = AppManage.Instance;

        /// <summary>
        /// 租户信息
        /// </summary>
        private static TenantManage _tenant = TenantManage.Instance;

        /// <summary>
        /// 当前用户
        /// </summary>
        private static UserManage _user = UserManage.Instance;

        /// <summary>
        /// 配置设置
        /// </summary>
        private static SettingManage _setting = SettingManage.Instance;

        /// <summary>
        /// 计算机信息
        /// </summary>
        public static ComputerManage Computer => _computer;

        /// <summary>
        /// 应用程序信息
        /// </summary>
        public static AppManage App => _app;

        /// <summary>
        /// 租户信息
        /// </summary>
        public static TenantManage Tenant => _tenant;

        /// <summary>
        /// 当前用户
        /// </summary>
        public static UserManage User => _user;

        /// <summary>
        /// 配置设置
        /// </summary>
        public static SettingManage Setting => _setting;
    }
}
