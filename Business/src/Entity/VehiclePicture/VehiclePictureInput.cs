/*
 * Holds settable properties with no logic or validation, so every string stays null and YearType
 * stays zero until a caller assigns them.
 */
using System;

namespace Business.Entity.VehiclePicture
{
    /// <summary>
    /// Implementing Interface.IInput lets an instance be passed wherever that interface is
    /// expected.
    /// </summary>
    public class VehiclePictureInput : Interface.IInput
    {
        public String key { get; set; }
        /// <summary>
        /// 车型内饰类目ID: 内饰亮点
        /// </summary>
        public String CategoryId { get; set; }
        /// <summary>
        /// 亮点值ID
        /// </summary>
        public String BrandId { get; set; }
        /// <summary>
        /// Serie亮点系列Id
        /// </summary>
        public String SerieId { get; set; }
        /// <summary>
        /// YearType亮点年款
        /// </summary>
        public Int32 YearType { get; set; }
        /// <summary>
        /// ModeId亮点年式ID
        /// </summary>
        public String ModeId { get; set; }
        public String accountId { get; set; }
        public String customer { get; set; }

    }
}
