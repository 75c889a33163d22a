/*
 * The user record a login returns, and what SetUser keeps of it in userdata.dat: the account with
 * its token and names, the user's contact details and a notification record.
 */
namespace Business.Entity.Login
{
    public class UserData
    {
        public string UserName { get; set; }
        public string Mobile { get; set; }
        public string Phone { get; set; }
        public string Email { get; set; }
        public string NickName { get; set; }
        public int Sex { get; set; }
        public string AvatarImage { get; set; }

        /// <summary>
        /// The app version the user last asked about (DetailBll.GetDetail).
        /// </summary>
        public UserDataVersion Version { get; set; } = new UserDataVersion();
    }

    public class UserDataVersion
    {
        public string Value { get; set; }
    }

    public class AccountData
    {
        public string Token { get; set; }
        public string UserName { get; set; }
        public string Name { get; set; }
        public UserData User { get; set; }
        public Notifie writnotie { get; set; }
    }

    /// <summary>
    /// Notification settings kept with the account; none are set yet.
    /// </summary>
    public class Notifie
    {
    }
}
