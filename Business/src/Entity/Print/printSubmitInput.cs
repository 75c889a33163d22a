/*
 * Carries one cutting-job request as plain settable properties, implementing Interface.IInput. No
 * member validates or derives anything, so the caller must fill every required value before the
 * object is passed on, and any property left unset keeps its type default.
 */

namespace Business.Entity.print
{
    public class printSubmitInput:Interface.IInput
    {
        private string _accountId;
        private string _customerId;
        /// <summary>
        /// Decimal rather than double, so the area keeps exact decimal digits; it reads as 0 until
        /// set.
        /// </summary>
        private decimal _area;
        private string _cutter;
        private string _setting;
        private string _data;
        private string _instruct;
        private string _brandName;
        private string _serieName;
        /// <summary>
        /// yearType, source and sourceType are value types that read as 0 when never assigned, so
        /// an unset value cannot be told apart from an explicit 0.
        /// </summary>
        private int _yearType;
        private string _modeName;
        private string _partcode;
        private string _partname;
        private int _source;
        private string _coupon;
        private int _sourceType;
        private string _sourceId;
        private string _sourceNo;
        /// <summary>
        /// Neither array is initialized here, so both stay null until assigned, and code iterating
        /// them must check for null first.
        /// </summary>
        private string[] _CarModeIds;
        private string[] _CarFileIds;
        public string accountId
        {
            get { return _accountId; }
            set { _accountId = value; }
        }
        public string customerId
        {
            get { return _customerId; }
            set { _customerId = value; }
        }
        public decimal area
        {
            get { return _area; }
            set { _area = value; }
        }
        public string cutter
        {
            get { return _cutter; }
            set { _cutter = value; }
        }
        public string setting
        {
            get { return _setting; }
            set { _setting = value; }
        }
        public string data
        {
            get { return _data; }
            set { _data = value; }
        }
        public string instruct
        {
            get { return _instruct; }
            set { _instruct = value; }
        }
        public string brandName
        {
            get { return _brandName; }
            set { _brandName = value; }
        }
        public string serieName
        {
            get { return _serieName; }
            set { _serieName = value; }
        }
        public int yearType
        {
            get { return _yearType; }
            set { _yearType = value; }
        }
        public string modeName
        {
            get { return _modeName; }
            set { _modeName = value; }
        }
        public string partcode
        {
            get { return _partcode; }
            set { _partcode = value; }
        }
        public string partname
        {
            get { return _partname; }
            set { _partname = value; }
        }
        public int source
        {
            get { return _source; }
            set { _source = value; }
        }
        public string coupon
        {
            get { return _coupon; }
            set { _coupon = value; }
        }
        public int sourceType
        {
            get { return _sourceType; }
            set { _sourceType = value; }
        }
        public string sourceId
        {
            get { return _sourceId; }
            set { _sourceId = value; }
        }
        public string sourceNo
        {
            get { return _sourceNo; }
            set { _sourceNo = value; }
        }
        /// <summary>
        /// The setters store the caller's array reference itself, so later changes to that array
        /// show up in this request.
        /// </summary>
        public string[] CarModeIds { get { return _CarModeIds; } set { _CarModeIds = value; } }
        public string[] CarFileIds { get { return _CarFileIds; } set { _CarFileIds = value; } }
    }
}
