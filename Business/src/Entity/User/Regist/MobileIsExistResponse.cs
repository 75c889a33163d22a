/*
 * Holds the reply to a mobile existence check: an int code and a bool flag, each stored in its own
 * backing field without any processing.
 */
using Business.Interface;

namespace Business.Entity.User.Regist
{
    public class MobileIsExistResponse : Interface.IOutput
    {
        private int codeField;

        /// <summary>
        /// Defaults to false, so a reply that never sets it reads as not existing.
        /// </summary>
        private bool existsField;

        public int code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
            }
        }

        public bool Exists {
            get {
                return this.existsField;
            }
            set {
                this.existsField = value;
            }
        }
    }
}
