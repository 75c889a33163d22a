using System.Collections.Generic;

namespace Business.Entity.UserVersionData
{
    /// <summary>
    /// 归档卡片
    /// </summary>
    public class UserVersionArchiveInput : Interface.IInput
    {
        /// <summary>
        /// UserVersionDataArchive表ID
        /// </summary>
        public string archiveId { get; set; }
        /// <summary>
        /// UserVersionData表ID
        /// </summary>
        public string id { get; set; }

        /// <summary>
        /// 配置类目ID
        /// </summary>
        public string categoryId { get; set; }

        /// <summary>
        /// 总成件号
        /// </summary>
        public string partCode { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string remark { get; set; }

        /// <summary>
        /// 1:三级项（UserVersionDataArchive）存储的是 value，
        /// 2和3:三级项（UserVersionDataArchive）存储的是 ID
        /// </summary>
        public string data { get; set; }

        /// <summary>
        /// 数据来源：1：纵云图PDF，2：COLUMBUS，3：ABuilder，4：CMP
        /// </summary>
        public int SourceType { get; set; }
        /// <summary>
        /// 数据来源编号
        /// 如果数据来源是纵云图,这里存项目编号
        /// 如果数据来源是 colubus,这里存项目编码
        /// 如果数据来源是 CMP,这里存车架号
        /// </summary>
        public string SourceNo { get; set; }
        /// <summary>
        /// 数据来源ID
        /// 如果数据来源是ABuilder,这里存车型ID
        /// 如果数据来源是CMP,这里存CDL车辆Id
        /// </summary>
        public string SourceId { get; set; }


        /// <summary>
        /// UCar的车型ID
        /// </summary>
        public string EvvenorId { get; set; }
        /// <summary>
        /// 文件Id
        /// </summary>
        public List<string> CarFileIds { get; set; }

        /// <summary>
        /// 年式ID
        /// </summary>
        public List<string> CarModeIds { get; set; }
    }
}
