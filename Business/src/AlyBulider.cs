/*
 * Data shapes for the cloud cutting task calls: a submit input holding cutting settings and the
 * Data returned by an earlier step, a result input identified by task and customer, and the
 * progress and result outputs. They are plain property bags that Newtonsoft.Json serialises and
 * fills by property name.
 */
using System;

using Newtonsoft.Json;
using Common.Extensions;

namespace Business
{
    public class AlyResultInput
    {
        /// <summary>
        /// 单号
        /// </summary>
        public Guid Id { get; set; }

        public Guid CustomerId { get; set; }

        /// <summary>
        /// 数据文件
        /// </summary>
        public string Data { get; set; }
    }
    /// <summary>
    /// Width, Time, Gap, Split and Rot are plain integers whose units are not fixed in this code.
    /// </summary>
    public class AlyTaskSubmitInput
    {
        public Guid CustomerId { get; set; }

        /// <summary>
        /// 面积
        /// </summary>
        public decimal Area { get; set; }

        /// <summary>
        ///切割宽度
        /// </summary> 
        public int Width { get; set; }

        /// <summary>
        /// 微孔时长
        /// </summary>
        public int Time { get; set; }

        /// <summary>
        /// 微孔间距
        /// </summary>
        public int Gap { get; set; }

        /// <summary>
        /// 回退切割
        /// </summary>
        public int Split { get; set; }

        /// <summary>
        /// 收线补偿
        /// </summary>
        public int Rot { get; set; }

        /// <summary>
        /// 步骤1 返回内容
        /// </summary>
        public string Data { get; set; }
        /// <summary>
        /// 1话模板
        /// 2话数据
        /// </summary>
        public int Ver { get; set; }

        /// <summary>
        /// Set for a batch of plots: the group the task's plots are kept under.
        /// </summary>
        public Guid? TaskGroupId { get; set; }

        /// <summary>
        /// The current ("Now") plot converted for a partial task, see AlyTaskApi.
        /// </summary>
        public string LocalParameter { get; set; }

    }
    /// <summary>
    /// Over and Success are separate flags, so a finished task still needs Success checked; Rate
    /// holds progress as a float.
    /// </summary>
    public class AlyTaskProgressOutput
    {
        /// <summary>
        /// 进度
        /// </summary>
        public float Rate { get; set; }

        /// <summary>
        /// 更新信息
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// 是否成功
        /// </summary>
        public bool Success { get; set; }

        /// <summary>
        /// 结束
        /// </summary>
        public bool Over { get; set; }
    }
    /// <summary>
    /// Area is a float here but a decimal in AlyTaskSubmitInput.
    /// </summary>
    public class AlyTaskResultOutput
    {
        /// <summary>
        /// 膜长度
        /// </summary>
        public float Len { get; set; } 
        /// <summary>
        /// 面积
        /// </summary>
        public float Area { get; set; }

        /// <summary>
        /// 切割描述
        /// </summary>
        public string Data { get; set; }
    }

}
