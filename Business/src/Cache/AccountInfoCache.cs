/*
 * Keeps one shared cache of the login result and the account balance, reached through Instance.
 */
using Business.Entity;
using System;

namespace Business.Cache
{
    public partial class AccountInfoCache
    {
        /// <summary>
        /// Lazy builds the single instance on the first read of Instance, and in its default mode
        /// only one thread runs the factory.
        /// </summary>
        private static Lazy<AccountInfoCache> _instance = new Lazy<AccountInfoCache>(() => new AccountInfoCache());

        private LoginOutput logininfo;

        public static AccountInfoCache Instance => _instance.Value;

        public LoginOutput LoginInfo
        {
            get
            {
                return logininfo;
            }
        }

        public void SetLoginInfo(LoginOutput loginOutput)
        {
            this.logininfo = loginOutput;
            // The signed-in user owns the design drafts kept from now on (CanvasView.Recovery).
            Common.Velnovik.CurrentUserId = loginOutput?.UserId ?? loginOutput?.usreName ?? string.Empty;
        }

        public BalanceEntity BalanceEntity
        {
            get
            {
                return balanceEntity;
            }
        }

        //账户余额
        public void SetBalanceEntity(bool isshowex = false)
        {
            // Always asks balanceService (AccountBll) again and replaces the cached balance, passing isshowex
            // through unchanged.
            balanceEntity = balanceService.GetAccountBalance(isshowex);
        }

        //账户余额
        public void SetBalanceEntityByNotNull(bool isshowex = false)
        {
            // Queries only when nothing is cached, so later calls keep the earlier balance even if
            // isshowex differs.
            if (null==balanceEntity)
            {
                balanceEntity = balanceService.GetAccountBalance(isshowex);
            }
        }

    }
}
