/*
 * Holds one client's settings as plain public properties with no logic, validation or defaults of
 * its own, so every int starts at 0 and every string at null until a caller assigns one. Callers
 * read and write the properties directly, in any order.
 */
using Common;
using Core;
using LangRD;
using Newtonsoft.Json;

namespace Business.Entity.Customer
{
    public class CustomerClientInfo
    {
        /// <summary>
        /// Sniffer is the only property with an explicit backing field, but its getter and setter
        /// pass the value straight through, so it behaves like the auto-properties.
        /// </summary>
        private int sniffer;

        public int Sniffer { get { return sniffer; } set { sniffer = value; } }

        public int Gunner { get; set; }

        public string GunnerKey { get; set; }

        public int TivenCut { get; set; }

        public int SagaCut { get; set; }

        public int Mantis { get; set; }

        public int MantisBasf { get; set; }
        public int MimakiCut { get; set; }

        public int TenethCut { get; set; }
        public string DeviceClassId { get; set; }

        public string DevicePath { get; set; }

        public string DeviceBrand { get; set; }

        public int ComPrinter { get; set; }

        public int CutInstruceKind { get; set; }

        public int Fragment { get; set; }

        public string CutOnly { get; set; }

        public int VehiclePhoto { get; set; }

        public int DataShare { get; set; }

        public int CutCoupon { get; set; }

        public int AlyKind { get; set; }

        public int Recharge { get; set; }

        public string Profile { get; set; }

        public int IsComment { get; set; }

        public string IsCarBackImg { get; set; }

        public int IsProtect { get; set; }

        public int PrintLog { get; set; }

        public int IsCampaign { get; set; }

        public int Inch { get; set; }

        /// <summary>
        /// The serial parameters from here down are plain ints, not enum types, so nothing here
        /// limits them to valid port values.
        /// </summary>
        public int BaudRate { get; set; }

        public int DataBits { get; set; }

        public int StopBit { get; set; }

        public int RTSEnable { get; set; }

        public int DTREnable { get; set; }

        public int CTSEnable { get; set; }

        public int Handshake { get; set; }

        public int DataChunck { get; set; }

        public int BuffWrite { get; set; }

        public int BuffRead { get; set; }

        /// <summary>
        /// Instruct and Successed are free strings with no format check here.
        /// </summary>
        public string Instruct { get; set; }

        public string Successed { get; set; }
    }
}
