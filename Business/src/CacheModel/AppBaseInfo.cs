/*
 * Holds app settings and device details in one object: disk id, serial number, MAC address and
 * token can be set, while culture, brand code, version, check code, sign, tenant and expanding are
 * exposed read-only.
 */
using System;

namespace Business.CacheModel
{
    public class AppBaseInfo
    {
        /// <summary>
        /// Every string field starts as an empty string rather than null, so its getter returns
        /// empty text when nothing has set it.
        /// </summary>
        private string _DiskId = "";
        private string _SerialNumber = "";
        private string _MacPhysicalAddress = "";
        private string culture = "";
        private string brandcode = "";
        private string version = "";
        private string checkcode = "";
        private string sign = "";
        private string tenant = "";
        private int expanding = 0;
        private string _token = "";

        public AppBaseInfo()
        {

        }

        public string DiskId
        {
            get { return _DiskId; }
            set { _DiskId = value; }
        }

        public string SerialNumber
        {
            get { return _SerialNumber; }
            set { _SerialNumber = value; }
        }

        public string MacPhysicalAddress
        {
            get { return _MacPhysicalAddress; }
            set { _MacPhysicalAddress = value; }
        }

        /// <summary>
        /// This and the following read-only properties have no setter, so code outside the class
        /// cannot change them through public members.
        /// </summary>
        public string Culture
        {
            get
            {
                return culture;
            }
        }

        public string BrandCode
        {
            get
            {
                return brandcode;
            }
        }

        public string Version
        {
            get
            {
                return version;
            }
        }

        public string CheckCode
        {
            get
            {
                return checkcode;
            }
        }

        public string Sign
        {
            get
            {
                return sign;
            }
        }

        public string Tenant
        {
            get
            {
                return tenant;
            }
        }

        public int Expanding
        {
            get
            {
                return expanding;
            }
        }
        /// <summary>
        /// Token has a public setter, so it can be replaced after the object has been loaded.
        /// </summary>
        public string Token
        {
            get { return _token; }
            set { _token = value; }
        }
    }
}
