/*
 * Carries the four fields of a recharge coupon request: the tenant and customer ids, the coupon
 * number and its secret.
 */
using System;

namespace Business
{
    public class RechargeCouponInput
    {
        /// <summary>
        /// 租户
        /// </summary>
        public Guid TenantId { get; set; }

        /// <summary>
        /// 用户
        /// </summary>
        public Guid CustomerId { get; set; }

        /// <summary>
        /// 券号
        /// </summary>
        public string No { get; set; }

        /// <summary>
        /// 卡密
        /// </summary>
        public string Secret { get; set; }
    }
}
