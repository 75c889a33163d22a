/*
 * Holds the mobile and email values sent to check whether an account already exists; both are
 * plain strings with no checks, and either starts as null if never set.
 */
using Business.Interface;

namespace Business.Entity.User.Regist
{
    public class AccountIsExistInput : Interface.IInput
    {
        private string mobileField;

        private string emailField;

        public string mobile {
            get {
                return this.mobileField;
            }
            set {
                this.mobileField = value;
            }
        }

        public string email {
            get {
                return this.emailField;
            }
            set {
                this.emailField = value;
            }
        }
    }
}
