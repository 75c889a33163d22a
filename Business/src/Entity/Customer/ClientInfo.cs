/*
 * Holds the client's settings and switches, one per supported cutter, printer and other option.
 * Every member except one is a get/set property over its own private field with no logic, so
 * values come back exactly as stored. The switches are of two kinds: int ones default to 0 and
 * string ones default to null, so each must be tested according to its own type. Campaign names
 * are the exception, readable only through a method.
 */
namespace Business.Entity.Customer
{
    public class ClientInfo
    {
        /// <summary>
        /// These int switches and the later int ones have no range set by the class, so any int,
        /// negatives included, is kept as given.
        /// </summary>
        private int sniffer;
        private int gunnerPrinter;
        private int tivenCut;
        private int mantis;
        private int mantisBasf;
        private int sagaCut;
        /// <summary>
        /// cutOnly through _cutSendConfirm are strings, so an unset value is null rather than 0,
        /// and a test against a fixed text must allow for null.
        /// </summary>
        private string cutOnly;
        private string printer;
        private string _printerDisable;
        private string _cutSubmitConfirm;
        private string _cutSendConfirm;
        private int mimakiCut;
        private int tenethCut;
        private int comPrinter;
        private int vehiclePhoto;
        private int dataShare;
        private int cutCoupon;
        private int isComment;
        private string isCarBackImg;
        private int _alyKind;
        private int _recharge;
        private string _profile;
        private string campaign;
        /// <summary>
        /// The only array field; it has no property and is reached only through GetCampaignName.
        /// </summary>
        private string[] _campaignName;
        private int inch;
        private string _expandBetween;
        public int Sniffer
        {
            get
            {
                return sniffer;
            }
            set
            {
                sniffer = value;
            }
        }
        public int GunnerPrinter
        {
            get
            {
                return gunnerPrinter;
            }
            set
            {
                gunnerPrinter = value;
            }
        }

        public int TivenCut
        {
            get
            {
                return tivenCut;
            }
            set
            {
                tivenCut = value;
            }
        }

        public int Mantis
        {
            get
            {
                return mantis;
            }
            set
            {
                mantis = value;
            }
        }

        public int MantisBasf
        {
            get
            {
                return mantisBasf;
            }
            set
            {
                mantisBasf = value;
            }
        }

        public int SagaCut
        {
            get
            {
                return sagaCut;
            }
            set
            {
                sagaCut = value;
            }
        }

        /// <summary>
        /// A string switch among int ones: a check such as == "1" is false for both null and "01",
        /// so the exact text matters to callers.
        /// </summary>
        public string CutOnly
        {
            get
            {
                return cutOnly;
            }
            set
            {
                cutOnly = value;
            }
        }

        public string Printer
        {
            get
            {
                return printer;
            }
            set
            {
                printer = value;
            }
        }

        /// <summary>
        /// Stored independently of Printer; nothing here keeps the two consistent, so both can be
        /// set at once.
        /// </summary>
        public string PrinterDisable
        {
            get
            {
                return _printerDisable;
            }
            set
            {
                _printerDisable = value;
            }
        }
        /// <summary>
        /// CutSubmitConfirm and CutSendConfirm are separate values with no order or link between
        /// them enforced here.
        /// </summary>
        public string CutSubmitConfirm
        {
            get
            {
                return _cutSubmitConfirm;
            }
            set
            {
                _cutSubmitConfirm = value;
            }
        }

        public string CutSendConfirm
        {
            get
            {
                return _cutSendConfirm;
            }
            set
            {
                _cutSendConfirm = value;
            }
        }

        public int MimakiCut
        {
            get
            {
                return mimakiCut;
            }
            set
            {
                mimakiCut = value;
            }
        }

        public int TenethCut
        {
            get
            {
                return tenethCut;
            }
            set
            {
                tenethCut = value;
            }
        }

        public int ComPrinter
        {
            get
            {
                return comPrinter;
            }
            set
            {
                comPrinter = value;
            }
        }

        public int VehiclePhoto
        {
            get
            {
                return vehiclePhoto;
            }
            set
            {
                vehiclePhoto = value;
            }
        }

        public int DataShare
        {
            get
            {
                return dataShare;
            }
            set
            {
                dataShare = value;
            }
        }

        public int CutCoupon
        {
            get
            {
                return cutCoupon;
            }
            set
            {
                cutCoupon = value;
            }
        }

        public int IsComment
        {
            get
            {
                return isComment;
            }
            set
            {
                isComment = value;
            }
        }

        /// <summary>
        /// Named like a yes/no flag but typed as a string, unlike IsComment just above, which is an
        /// int.
        /// </summary>
        public string IsCarBackImg
        {
            get
            {
                return isCarBackImg;
            }
            set
            {
                isCarBackImg = value;
            }
        }
        public int AlyKind
        {
            get
            {
                return _alyKind;
            }
            set
            {
                _alyKind = value;
            }
        }

        public int Recharge
        {
            get
            {
                return _recharge;
            }
            set
            {
                _recharge = value;
            }
        }

        /// <summary>
        /// Profile and Campaign hold free text; no format or length is checked.
        /// </summary>
        public string Profile
        {
            get
            {
                return _profile;
            }
            set
            {
                _profile = value;
            }
        }

        public string Campaign
        {
            get
            {
                return campaign;
            }
            set
            {
                campaign = value;
            }
        }

        /// <summary>
        /// Returns the stored array itself, not a copy, so a caller that changes an element changes
        /// this object's state, and if the field was never set the result is null. Because it is a
        /// method and not a property, Json.NET's default serialization leaves it out.
        /// </summary>
        public string[] GetCampaignName()
        {
            return _campaignName;
        }

        /// <summary>
        /// An int like the switches, with no range check, so 0 is both the default and a value that
        /// can be stored.
        /// </summary>
        public int Inch
        {
            get
            {
                return inch;
            }
            set
            {
                inch = value;
            }
        }

        /// <summary>
        /// ExpandBetween is text and the class does no parsing, so any numeric use needs conversion
        /// by the caller.
        /// </summary>
        public string ExpandBetween
        {
            get
            {
                return _expandBetween;
            }
            set
            {
                _expandBetween = value;
            }
        }
    }
}
