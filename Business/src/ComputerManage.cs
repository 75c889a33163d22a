/*
 * Holds what the client knows of the computer it runs on: the machine name and the device
 * identifier sent to the server at sign-in. One lazily created shared instance is reached
 * through Instance.
 */
using System;

namespace Business
{
    /// <summary>
    /// 计算机信息管理
    /// </summary>
    public class ComputerManage
    {
        /// <summary>
        /// 单例实现
        /// </summary>
        private static readonly Lazy<ComputerManage> _single = new Lazy<ComputerManage>(() => new ComputerManage());

        /// <summary>
        /// 单例实例化
        /// </summary>
        public static ComputerManage Instance => _single.Value;

        /// <summary>
        /// 计算机名
        /// </summary>
        public string MachineName => Environment.MachineName;

        /// <summary>
        /// 设备标识
        /// </summary>
        public string Identifier => AppContext.Identifier;
    }
}
