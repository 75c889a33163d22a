/*
 * Ends the signed-in session on the client: forgets the token and its request header, the
 * account, the cached login, the customer record and the user record, so the next call needs a
 * new sign-in.
 */
using Business.Entity;
using Common;
using Common.Session;

namespace Business.Cache
{
    public static class LoginManageDataCache
    {
        public static void LoginOut()
        {
            MyWebRequest.SetConfig(opt => opt.Pairs.Remove("Authorization"));
            AppSession.Account.Token = null;
            AppSession.Account.UserName = null;
            AppSession.Account.User = new Entity.Login.UserData();
            UserManage.Instance.Token = null;
            AccountInfoCache.Instance.SetLoginInfo(null);
            UserInfoCache.Instance.userInfo = null;
            SessionContext.Instance.CustomerInfoEntity = new CustomerInfoEntity();
        }
    }
}
