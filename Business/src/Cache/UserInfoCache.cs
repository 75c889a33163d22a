/*
 * Keeps the signed-in user's module permissions and user record on one shared instance, fetched
 * from the service centre. LoadData always refetches both, while LoadDataIfNull fetches only what
 * is still null, so it can be called repeatedly without repeating the calls. A failed permission
 * query shows a message and keeps the previous module list. A failed user query sets the user to
 * null. LoadData also stores the customer's record (its client info is the tenant's switches) in
 * SessionContext; a failed query keeps the record stored.
 */
using Business.Bll;
using Business.Entity;
using Business.Entity.Customer;
using Common;
using Common.Model;
using Common.UIFrame.Core;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Windows;

namespace Business.Cache
{
    public class UserInfoCache
    {
        private static readonly UserInfoCache cache = new UserInfoCache();
        public static UserInfoCache Instance => cache;

        private UserInfoCache()
        {
        }

        public List<Common.UIFrame.Flow.ModuleItemEx> ModuleItems
        {
            get => moduleitems;
            set => moduleitems = value;
        }
        public Business.CacheModel.UserInfo userInfo
        {
            get => userinfo;
            set => userinfo = value;
        }
        private List<Common.UIFrame.Flow.ModuleItemEx> moduleitems;
        private Business.CacheModel.UserInfo userinfo;


        public void LoadData()
        {
            var result = Apis.BAS_Resource.GetJson<List<Common.UIFrame.Flow.ModuleItemEx>>(null);
            if (result.Rel)
            {
                UserInfoCache.Instance.ModuleItems = result.Data;
            }
            else
            {
                MxMessageBox.Show("查询权限异常，请联系管理员", title: "提示");
            }

            var result2 = Apis.UC_Customer.GetJson<Business.CacheModel.UserInfo>(null);
            // A successful call that returns no data is treated like a failure and clears
            // userInfo.
            if (result2.Rel && result2.Data != null)
            {
                userInfo = result2.Data;
            }
            else
            {
                userInfo = null;
            }

            var customer = CustomerBll.Instance.GetCustomerInfo();
            if (customer != null)
                Common.Session.SessionContext.Instance.CustomerInfoEntity = customer;
        }
        /// <summary>
        /// When the user is already loaded, a non-null companyId overwrites its company; when the
        /// user has to be fetched, companyId is ignored.
        /// </summary>
        public void LoadDataIfNull(string companyId = null)
        {

            if (ModuleItems == null)
            {
                var result = Apis.BAS_Resource.GetJson<List<Common.UIFrame.Flow.ModuleItemEx>>(null);
                if (result.Rel)
                {
                    ModuleItems = result.Data;
                }
                else
                {
                    MxMessageBox.Show("查询权限异常，请联系管理员", title: "提示");
                }
            }

            if (userInfo == null)
            {
                var result2 = Apis.UC_Customer.GetJson<Business.CacheModel.UserInfo>(null);
                // Unlike LoadData, this branch stores null data from a successful call, so the
                // next call fetches the user again.
                if (result2.Rel)
                {
                    userInfo = result2.Data;
                }
                else
                {
                    userInfo = null;
                }
            }else if (companyId != null)
            {
                userInfo.CompanyId = companyId;
            }
        }
        public void SetUserName(string username)
        {
            // Does nothing before a user is loaded.
            if(userInfo != null)
            {
                userInfo.Name = username;
            }
        }
    }
}
