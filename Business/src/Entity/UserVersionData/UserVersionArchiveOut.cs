/*
 * Plain data holder for one archived user version record, with no behavior of its own. It carries
 * account and shop contact details, vehicle category, brand, series, model and part ids paired
 * with display names, design metrics, sharing settings, audit fields and lists of linked file and
 * model ids. Every member is a public get/set auto-property, so a JSON serializer can fill it by
 * property name.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Business.Entity.UserVersionData
{
    public class UserVersionArchiveOut
    {
        /// <summary>
        /// 用户名
        /// </summary>
        public string account { get; set; }
        /// <summary>
        /// 手机号
        /// </summary>
        public string accountMobile { get; set; }
        /// <summary>
        /// 邮箱
        /// </summary>
        public string accountEmail { get; set; }
        /// <summary>
        /// 处理型用户名，内部使用
        /// </summary>
        public string normalizedAccount { get; set; }
        /// <summary>
        /// 处理型邮箱，内部使用
        /// </summary>
        public string normalizedEmail { get; set; }
        /// <summary>
        /// 姓名
        /// </summary>
        public string customerName { get; set; }
        /// <summary>
        /// Shop contact fields, kept apart from the account's own mobile and email above.
        /// </summary>
        public string shopName { get; set; }
        public string linkman { get; set; }
        public string mobile { get; set; }
        public string email { get; set; }

        public string thumbnail { get; set; }
        public bool canEdit { get; set; }
        public string sourceText { get; set; }
        /// <summary>
        /// _Id is an int while id below is a string; they are separate properties and nothing here
        /// keeps them in step.
        /// </summary>
        public int _Id { get; set; }
        public string no { get; set; }
        public string title { get; set; }
        public string categoryId { get; set; }
        public string categoryName { get; set; }
        public string brandId { get; set; }
        public string brandName { get; set; }
        public string serieId { get; set; }
        public string serieName { get; set; }
        public string yearType { get; set; }
        public string modeId { get; set; }
        public string modeName { get; set; }
        public string partCode { get; set; }
        public string partName { get; set; }
        public string md5 { get; set; }
        public double area { get; set; }
        public double source { get; set; }
        public string sharePwd { get; set; }
        public string setting { get; set; }
        public string remark { get; set; }
        public string memberId { get; set; }
        public string customerId { get; set; }
        public string id { get; set; }
        /// <summary>
        /// Non-nullable DateTime, so a missing value leaves DateTime.MinValue rather than null.
        /// </summary>
        public DateTime creationTime { get; set; }
        public string lastId { get; set; }
        public DateTime lastTime { get; set; }
        public string tenantId { get; set; }

        public int SourceType { get; set; }
        public string SourceNo { get; set; }
        public string SourceId { get; set; }

        /// <summary>
        /// No constructor sets these lists, so they stay null unless the input or a caller assigns
        /// them; check before iterating.
        /// </summary>
        public List<string> CarFileIds { get; set; }
        public List<string> CarModeIds { get; set; }
}

}
