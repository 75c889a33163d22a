/*
 * Holds one app update package record: its identity, version, the package file names with their
 * MD5 values, a description, a release time and a force flag. Every member is a plain get/set
 * property over a private field, and nothing here validates, parses or compares values, so
 * checksum checks and version decisions belong to the code that reads the object.
 */
namespace Business.Entity.Detail
{
    public class DetailEntity
    {
        private string appId;
        private string _name;
        private string _code;
        private string _version;
        private string _apkName;
        private string _apkMD5;
        private string _packName;
        private string _packMD5;
        private string _descript;
        private string _releaseTime;
        /// <summary>
        /// Defaults to false, so an object whose isForce was never set reads as not forced.
        /// </summary>
        private bool _isForce;
        private string _md5list;
        /// <summary>
        /// AppId is the one Pascal-cased property here, so any mapping by member name sees it as
        /// written, unlike the lower-case rest.
        /// </summary>
        public string AppId
        {
            get
            {
                return appId;
            }
            set
            {
                appId = value;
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

        /// <summary>
        /// code and version are strings, so text ordering is not numeric: "10" sorts before "9",
        /// and a numeric comparison needs parsing first.
        /// </summary>
        public string code
        {
            get
            {
                return _code;
            }
            set
            {
                _code = value;
            }
        }
        public string version
        {
            get
            {
                return _version;
            }
            set
            {
                _version = value;
            }
        }

        public string apkName
        {
            get
            {
                return _apkName;
            }
            set
            {
                _apkName = value;
            }
        }

        /// <summary>
        /// Kept exactly as set, like packMD5 and md5list; no member here computes a hash or checks
        /// the value's format.
        /// </summary>
        public string apkMD5
        {
            get
            {
                return _apkMD5;
            }
            set
            {
                _apkMD5 = value;
            }
        }

        public string packName
        {
            get
            {
                return _packName;
            }
            set
            {
                _packName = value;
            }
        }

        public string packMD5
        {
            get
            {
                return _packMD5;
            }
            set
            {
                _packMD5 = value;
            }
        }

        public string descript
        {
            get
            {
                return _descript;
            }
            set
            {
                _descript = value;
            }
        }

        /// <summary>
        /// A string, not a DateTime, so no date parsing or time zone handling happens here.
        /// </summary>
        public string releaseTime
        {
            get
            {
                return _releaseTime;
            }
            set
            {
                _releaseTime = value;
            }
        }

        public bool isForce
        {
            get
            {
                return _isForce;
            }
            set
            {
                _isForce = value;
            }
        }

        public string md5list
        {
            get
            {
                return _md5list;
            }
            set
            {
                _md5list = value;
            }
        }
    }
}
