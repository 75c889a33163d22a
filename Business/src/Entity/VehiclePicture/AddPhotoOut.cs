/*
 * Carries the reply to adding a photo, naming the new record, the latest record and the tenant.
 */
using System;

namespace Business.Entity.VehiclePicture
{
    /// <summary>
    /// Unset DateTime members stay DateTime.MinValue and unset strings stay null; nothing here
    /// checks them.
    /// </summary>
    public class AddPhotoOut
    {
        /// <summary>
        /// 编号
        /// </summary>
        public string id { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime creationTime { get; set; }
        /// <summary>
        /// 最后一条数据的编号
        /// </summary>
        public string lastId { get; set; }
        /// <summary>
        /// 最后一条数据的创建时间
        /// </summary>
        public DateTime lastTime { get; set; }
        /// <summary>
        /// 租户编码
        /// </summary>
        public string tenantId { get; set; }
    }
}
