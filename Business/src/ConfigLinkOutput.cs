using System;
using Business.Interface;

namespace Business
{
    /// <summary>
    /// 配置连接信息
    /// </summary>
    public class ConfigLinkOutput : IOutput
    {
        /// <summary>
        /// 编号
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 分组
        /// </summary>
        public string Group { get; set; }

        /// <summary>
        /// 别名
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// 描述
        /// </summary>
        public string Describe { get; set; }

        /// <summary>
        /// 连接地址，Web站点地址
        /// </summary>
        public string Address { get; set; }

        /// <summary>
        /// 查询字符串
        /// </summary>
        public string QueryString { get; set; }

        /// <summary>
        /// 图标一
        /// </summary>
        public string Icon1 { get; set; }

        /// <summary>
        /// 图标二
        /// </summary>
        public string Icon2 { get; set; }

        /// <summary>
        /// 图标三
        /// </summary>
        public string Icon3 { get; set; }
    }
}
