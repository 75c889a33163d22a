/*
 * Carries one user action to the service as an IInput request. The caller sets every field except
 * framework, which returns Environment.OSVersion.ToString() on each read and so reports the
 * running machine's operating system.
 */
using System;
using Business.Interface;

namespace Business.Entity.Log
{
    /// <summary>
    /// 操作请求类
    /// </summary>
    public class LogInput : IInput
    {
        /// <summary>
        /// Apart from framework, every value is sent exactly as set. type is a bare int, so a code
        /// outside the listed 0 to 10 is not rejected here.
        /// </summary>
        public string accountId { get; set; }
        /// <summary>
        /// 操作人电话或账号名
        /// </summary>
        public string UserName { get; set; }
        /// <summary>
        /// 类型 0 普通 1发布图纸 2 创建词条 3 购买资料包 4 购买图纸包 5 下载重复图纸 6 资料复制 7 上报触发 8 咨询 9 留言 10 买词条
        /// </summary>
        public int type { get; set; }
        /// <summary>
        /// ID
        /// </summary>
        public string no { get; set; }
        /// <summary>
        /// 品牌CODE
        /// </summary>
        public string brandCode { get; set; }
        /// <summary>
        /// 当前版本
        /// </summary>
        public string version { get; set; }
        /// <summary>
        /// 当前框架
        /// </summary>
        public string framework { get { return Environment.OSVersion.ToString(); } }
        /// <summary>
        /// 计算机名
        /// </summary>
        public string device { get; set; }
        /// <summary>
        /// 详情
        /// </summary>
        public string message { get; set; }
    }
}
