/*
 * The signed-in session: the account's token, name and user record as the login returned them,
 * the client API name sent with a login, the identity type of the signed-in principal, the
 * versions of the menu, material and video resources already downloaded, and the tag weights of
 * the last app detail query. It sits in namespace Business beside AppContext.
 */
using Business.Entity.Login;
using Common.Provider;

namespace Business
{
    public static class AppSession
    {
        public static SessionAccount Account { get; } = new SessionAccount();

        /// <summary>
        /// Name of the client API the login is made for.
        /// </summary>
        public static string Api { get; set; } = "client";

        public static SessionAdmin Admin { get; } = new SessionAdmin();

        public static SessionMenuDefine MenuDefine { get; } = new SessionMenuDefine();

        public static FeatureWeights FeatureWeights { get; set; }
    }

    public class SessionAdmin
    {
        public SessionAttr Attr { get; } = new SessionAttr();
    }

    public class SessionAttr
    {
        /// <summary>
        /// Authentication type of the signed-in identity.
        /// </summary>
        public string Browser { get; set; } = "Jwt";
    }

    /// <summary>
    /// Versions of the resources already downloaded; empty until a download sets them.
    /// </summary>
    public class SessionMenuDefine
    {
        public string Download { get; set; } = string.Empty;
        public string MaterialDownload { get; set; } = string.Empty;
        public string VideoDownload { get; set; } = string.Empty;
    }

    public class SessionAccount
    {
        public string Token { get; set; }
        public string UserName { get; set; }
        public UserData User { get; set; } = new UserData();
    }
}
