/*
 * Gives static, read-only access points to the computer, application, tenant, user and setting
 * managers. Each property simply returns its private static field, with no lazy creation or
 * locking.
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
        private static ComputerManage _computer;

        /// <summary>
        /// 应用程序信息
        /// </summary>
        private static AppManage _app;

        /// <summary>
        /// 租户信息
        /// </summary>
        private static TenantManage _tenant;

        /// <summary>
        /// 当前用户
        /// </summary>
        private static UserManage _user;

        /// <summary>
        /// 配置设置
        /// </summary>
        private static SettingManage _setting;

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
