/*
 * The balance half of AccountInfoCache: the cached balance and the service that fetches it
 * (AccountBll.GetAccountBalance).
 */
using Business.Bll;
using Business.Entity;

namespace Business.Cache
{
    public partial class AccountInfoCache
    {
        private BalanceEntity balanceEntity;

        private readonly AccountBll balanceService = AccountBll.Instance;
    }
}
