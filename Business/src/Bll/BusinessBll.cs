/*
 * Passes recharge coupon calls and image analysis result lookups to the service centre and returns
 * its Result unchanged. Check and CustomerUsed take a coupon number, Submit sends the coupon
 * input, and Result fetches an analysis task's output by its id.
 */
using System;
using System.Windows;
using Business.Cache;
using Business.Entity;
using Business.Entity.Customer;
using Common;
using Common.UIFrame.Core;
using Common.Model;
using System.Windows.Controls;
using Common.Session;

namespace Business.Bll
{
    public class BusinessBll
    {
        public static Result<int> Check(string no)
        {
            return Apis.Coupon_Check.Post<int>(new { no });
        }

        public static Result<bool> CustomerUsed(string no)
        {
            return Apis.Coupon_CustomerUsed.Post<bool>(new { no });
        }

        public static Result<string> Submit(RechargeCouponInput input)
        {
            return Apis.Recharge_Coupon.Post<string>(input);
        }

        /// <summary>
        /// Makes the same V3 result call as AlyTaskBll.Result.
        /// </summary>
        public static Result<AlyTaskResultOutput> Result(Guid taskId)
        {
            return Apis.AlyTaskResult.Post<AlyTaskResultOutput>(new { taskId });
        }
    }
}
