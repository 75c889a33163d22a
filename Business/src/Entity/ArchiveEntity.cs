/*
 * Holds one stored vehicle archive record as settable properties with no logic: number, title,
 * MD5, size, purchase settings, note, brand, series, year type, model name and share password,
 * added to what BaseEntity.BaseView supplies.
 */
using Business.Interface;
using Business.Entity.BaseEntity;

namespace Business.Entity
{
    /// <summary>
    /// All members are auto-properties, so unset strings stay null and Area and YearType stay zero.
    /// </summary>
    public class ArchiveEntity : BaseEntity.BaseView
    {


        /// <summary>
        ///  档案编号
        /// </summary>
        public string No { get; set; }


        /// <summary>
        ///  档案名称
        /// </summary>
        public string Title { get; set; }


        /// <summary>
        /// MD5 
        /// </summary>
        public string Md5 { get; set; }


        /// <summary>
        /// 档案文件大小
        /// </summary>
        public decimal Area { get; set; }

        /// <summary>
        /// 车购信息
        /// </summary>
        public string Setting { get; set; }

        /// <summary>
        /// 记录
        /// </summary>
        public string Note { get; set; }

        /// <summary>
        /// 品牌名称
        /// </summary>
        public string BrandName { get; set; }

        /// <summary>
        /// 系列-子品牌名称
        /// </summary>
        public string SerieName { get; set;}

        /// <summary>
        /// 年份类型
        /// </summary>
        public int YearType { get; set; }

        /// <summary>
        /// 车型名称
        /// </summary>
        public string ModeName { get; set; }

        /// <summary>
        /// 档案分享密码
        /// </summary>
        public string SharePwd { get; set; }

        /// <summary>
        /// Owning account identifier, kept as a string; nothing here checks its value.
        /// </summary>
        public string AccountId { set; get; }
    }




}
