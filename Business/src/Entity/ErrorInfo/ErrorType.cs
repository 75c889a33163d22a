/*
 * Carries one error entry as three text values, field, type and msg, each a get/set property over
 * its own private field with no checking, so any value left unset reads back as null.
 */
namespace Business.Entity.ErrorInfo
{
    public class ErrorType
    {
        private string _field;
        private string _type;
        private string _msg;
        public string field
        {
            get
            {
                return _field;
            }
            set
            {
                _field = value;
            }
        }

        public string type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
            }
        }

        public string msg
        {
            get
            {
                return _msg;
            }
            set
            {
                _msg = value;
            }
        }
    }
}
