/*
 * Loads the account's transaction page and balance for display. GetAccountTransactionList labels
 * each transaction A or M from its Style. GetAccountBalance first checks the account user, then
 * fetches the balance and copies its fields into the session's customer entity; the menu reads
 * the package name from the returned balance (Name). On some failures it either asks the user,
 * when the cutting screen is showing, or logs out with a message. It returns the balance data,
 * or null when it stops early.
 */
using Business.Cache;
using Business.Entity;
using Business.Entity.input;
using Common;
using Common.Model;
using Common.Session;
using Common.UIFrame.Core;
using System;
using System.Windows;

namespace Business.Bll
{
    public class AccountBll
    {
        private static readonly AccountBll cache = new AccountBll();
        public static AccountBll Instance => cache;
        public AccountBll()
        {

        }

        public Paging<TransactionEntity> GetAccountTransactionList(Querying<TransactionQuery> query)
        {
            Paging<TransactionEntity> transactionList = Apis.PostTransactionList.Post<Paging<TransactionEntity>>(query)?.Data;

            // 设置类型A/M
            if (transactionList != null && transactionList.Data != null && transactionList.Data.Count > 0)
            {
                foreach (var transaction in transactionList.Data)
                {
                    // A Style of 1 or -1 gives A; any other value, such as 0 or 2, gives M.
                    transaction.StyleTag = (transaction.Style == 1 || transaction.Style == -1) ? "A" : "M";
                }
            }

            return transactionList;
        }

        public BalanceEntity GetAccountBalance(bool isshowex = true)
        {
            var userRsult = Apis.GetCustomerInfo.GetJson<object>(null);
            if (!userRsult.Rel)
            {
                // Only code 15 is handled here; other user-check failures carry on to the balance
                // query.
                if (userRsult.Code == "15")
                {
                    // In the cutting UI the user is asked whether to go on: Cancel returns null
                    // and leaves the client offline, and any other answer carries on to the
                    // balance query. Outside the cutting UI the session is logged out.
                    if (ContextBox.Choice.ContentStore != null && ContextBox.Choice.ContentStore.IsCutUI)
                    {
                        if (MxMessageBox.Show("BG521", isShowCancel: true, changeLanguageExtention: 4) == MessageBoxResult.Cancel)
                        {
                            Console.WriteLine($"离线状态");
                            return null;
                        }
                    }
                    else
                    {
                        LoginManageDataCache.LoginOut();
                        MxMessageBox.Show(userRsult.Msg, isShowCancel: true);
                        return null;
                    }
                }
            }

            var balanceRsult = Apis.GetAccountBalance.GetJson<BalanceEntity>(null);
            if (balanceRsult.Rel)
            {
                // A negative coin total is raised to zero, and that raised value is also what the
                // caller receives.
                if (balanceRsult.Data.AllCoins < 0)
                {
                    balanceRsult.Data.AllCoins = 0;
                }

                // The entity is only a staging copy. Its values are written field by field into
                // the session's existing entity, so anything holding that entity sees the update.
                CustomerInfoEntity entity = new CustomerInfoEntity();

                entity.IsExpire = balanceRsult.Data.IsExpire;
                entity.Balance = balanceRsult.Data.Balance;
                entity.Product = balanceRsult.Data.Product;
                entity.AlyKind = balanceRsult.Data.AlyKind;
                entity.Recharge = balanceRsult.Data.Recharge;
                entity.IsCampaign = balanceRsult.Data.IsCampaign;
                // BeginAt and ExpireTime are turned into text, parsed back, and printed in a
                // Chinese year-month-day pattern.
                var start1 = DateTime.Parse(balanceRsult.Data.BeginAt.ToString()).ToString("yyyy年MM月dd日");
                var end2 = DateTime.Parse(balanceRsult.Data.ExpireTime.ToString()).ToString("yyyy年MM月dd日");
                entity.BeginAt = start1;
                entity.ExpireAt = end2;
                // The coin text is AlyCoins plus P when SumFreeCoins is zero, or plus C otherwise;
                // for example, 30 coins with no free coins becomes 30P.
                entity.Coin = balanceRsult.Data.SumFreeCoins == 0 ? balanceRsult.Data.AlyCoins + "P" : balanceRsult.Data.AlyCoins + "C";

                CustomerInfoCache.Instance.CustomerInfoEntity.IsExpire = entity.IsExpire;
                CustomerInfoCache.Instance.CustomerInfoEntity.Balance = entity.Balance;
                CustomerInfoCache.Instance.CustomerInfoEntity.Product = entity.Product;
                CustomerInfoCache.Instance.CustomerInfoEntity.AlyKind = entity.AlyKind;
                CustomerInfoCache.Instance.CustomerInfoEntity.Recharge = entity.Recharge;
                CustomerInfoCache.Instance.CustomerInfoEntity.IsCampaign = entity.IsCampaign;
                CustomerInfoCache.Instance.CustomerInfoEntity.BeginAt = entity.BeginAt;
                CustomerInfoCache.Instance.CustomerInfoEntity.ExpireAt = entity.ExpireAt;
                CustomerInfoCache.Instance.CustomerInfoEntity.Coin = entity.Coin;

            }
            else
            {
                // Code 99 is passed over silently, and the method goes on to return the failed
                // result's Data.
                if (balanceRsult.Code == "99")
                {

                }
                else
                {
                    if (ContextBox.Choice.ContentStore != null && ContextBox.Choice.ContentStore.IsCutUI)
                    {
                        if (MxMessageBox.Show("BG521", isShowCancel: true, changeLanguageExtention: 4) == MessageBoxResult.Cancel)
                        {
                            Console.WriteLine($"离线状态");
                            return null;
                        }
                    }
                    else
                    {
                        LoginManageDataCache.LoginOut();
                        MxMessageBox.Show(balanceRsult.Msg, isShowCancel: true);
                        
                        return null;
                    }
                }
            }

            // On success this is the balance with the coin total raised to no less than zero.
            // After code 15 with a non-Cancel answer, or after code 99, it is whatever data the
            // failed result carried.
            return balanceRsult.Data;
        }
    }
}
