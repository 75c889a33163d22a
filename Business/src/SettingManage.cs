using System;
using System.Configuration;

namespace Business
{
    /// <summary>
    /// 客户端配置管理
    /// </summary>
    public class SettingManage
    {
        /// <summary>
        /// 单例实现
        /// </summary>
        private static readonly Lazy<SettingManage> _single = new Lazy<SettingManage>(() => new SettingManage());

        /// <summary>
        /// 构造函数
        /// </summary>
        public SettingManage()
        {
        }

        /// <summary>
        /// 单例实例化
        /// </summary>
        public static SettingManage Instance => _single.Value;

        /// <summary>
        /// 英寸数
        /// </summary>
        public int Inch => int.Parse(ConfigurationManager.AppSettings["INCH"]);

        /// <summary>
        /// 英寸数启用状态
        /// </summary>
        public bool InchEnable => bool.Parse(ConfigurationManager.AppSettings["INCHENABLE"]);
    }
}
