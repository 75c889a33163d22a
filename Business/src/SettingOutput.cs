using System.Collections.Generic;

namespace Business
{
    /// <summary>
    /// 客户端配置参数
    /// </summary>
    public class SettingOutput
    {
        /// <summary>
        /// 配置信息
        /// </summary>
        public ConfigureOutput Configure { get; set; }

        /// <summary>
        /// 连接信息
        /// </summary>
        public List<ConfigLinkOutput> Links { get; set; }
    }
}
