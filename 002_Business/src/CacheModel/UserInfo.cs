/*
 * Holds the signed-in user's name; UserName has no setter and changes only through SetUserName,
 * which stores the given value as is, null included.
 */
namespace Business.CacheModel
{
    public class UserInfo
    {
        private string username;
        private string usernameex;

        public UserInfo()
        {
        }

        public string UserName
        {
            get
            {
                return username;
            }
        }

        public void SetUserName(string userName)
        {
            this.username = userName;
        }

        public string UserNameEx
        {
            get
            {
                return usernameex;
            }
        }

    }
}
