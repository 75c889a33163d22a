/*
 * Holds the signed-in user's name; UserName has no setter and changes only through SetUserName,
 * which stores the given value as is, null included. Name and CompanyId are the user record's
 * name and company as the server returns them.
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

        public string Name { get; set; }

        public string CompanyId { get; set; }

    }
}
