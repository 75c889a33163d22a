/*
 * Input types passed as IInput: one carries a hash and version to check downloaded vehicle assets,
 * the other holds vehicle and part query filters.
 */
using Business.Interface;
using System;

namespace Business.Entity
{
    public class CarAssetInput : IInput
    {
        public string Md5 { get; set; }

        public string Version { get; set; }
    }

    public class CarQuery : IInput
    {
        /// <summary>
        /// The nullable enums let View and Part be left unset.
        /// </summary>
        public EnumCarDataType? View { get; set; }
        public string CarId { get; set; }
        public EnumCarPartType? Part { get; set; }
        public string Key { get; set; }
        public string CategoryId { get; set; }
        public string BrandId { get; set; }
        public string SerieId { get; set; }
        /// <summary>
        /// YearType is a non-nullable int, so it is zero when not assigned.
        /// </summary>
        public int YearType { get; set; }
        public string ModeId { get; set; }
        public Guid MerchantId { get; set; }

        /// <summary>
        /// Name typed into the search box, and the car it names; CarBll clears Car when Dosname
        /// is blank.
        /// </summary>
        public string Dosname { get; set; }
        public string Car { get; set; }
    }
}
