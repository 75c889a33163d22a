/*
 * Passes recharge coupon calls and image analysis result lookups to the service centre and returns
 * its Result unchanged. Check and CustomerUsed take a coupon number, Submit sends the coupon
 * input, and Result fetches an analysis task's output by its id.
 */
using Business.Api;
using System;
using System.Windows;
using Business.Cache;
using Business.Entity;
using Business.Entity.Customer;
using Common;
using Common.UIFrame.Controls;
using Common.UIFrame.Core;
using Common.UIFrame.SKin.SkinControl;
using Common.Model;
using Business.Dao;
using System.Windows.Controls;
using Common.XML;
using Common.UIFrame.Modules;
using Common.Session;
using Business.Services.Busi;

namespace Business.Bll
{
    public class BusinessBll
    {
        public static Result<int> Check(string no)
        {
            return ServCentrOperator.GetServ(ca => ca.RechargeCheck(no));
        }

        public static Result<bool> CustomerUsed(string no)
        {
            return ServCentrOperator.GetServ(ca => ca.RechargeCustomerUsed(no));
        }

        public static Result<string> Submit(RechargeCouponInput input)
        {
            return ServCentrOperator.GetServ(ca => ca.RechargeSubmit(input));
        }

        /// <summary>
        /// Makes the same V3 result call as AlyTaskBll.Result.
        /// </summary>
        public static Result<AlyTaskResultOutput> Result(Guid taskId)
        {
            return ServCentrOperator.GetServ(ca => ca.AlyTaskResultV3(taskId));
        }
    }
}
