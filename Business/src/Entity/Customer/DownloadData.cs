/*
 * Holds one downloaded item as five text values: an id, an MD5 value, the data, a bytes value and
 * a name. Each is a get/set property over a private field with no checks.
 */
namespace Business.Entity.Customer
{
    public class DownloadData
    {
        private string _id;
        private string _md5;
        private string _data;
        private string _bytes;
        private string _name;
        public string id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }

        public string md5
        {
            get
            {
                return _md5;
            }
            set
            {
                _md5 = value;
            }
        }

        public string data
        {
            get
            {
                return _data;
            }
            set
            {
                _data = value;
            }
        }

        /// <summary>
        /// Although named bytes, this is a string and not a byte array, so any count or content it
        /// carries must be converted by the caller.
        /// </summary>
        public string bytes
        {
            get
            {
                return _bytes;
            }
            set
            {
                _bytes = value;
            }
        }

        public string name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }
    }
}
