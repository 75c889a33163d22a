/*
 * Holds a customer company's details as plain data: names, contacts, scale, area code and address,
 * plus last-change fields, a role and client information. Every property passes straight to one
 * private field without checks. The property names start in lower case, so Newtonsoft.Json writes
 * them under those exact names by default. The role and client information are held by reference
 * and stay null until assigned.
 */
using System;
using Business.Entity.Customer;

namespace Business.Entity
{
    /// <summary>
    /// 客户信息实体类.
    /// </summary>
    public class CustomerInfoEntity
    {
        #region Attribute
        private string recordid;              //记录标识
        private string _name;                 //企业名称
        private string _mnemonic;             //简称
        private string _shopName;             //店铺名称
        private string _linkman;              //联系人
        private string _mobile;               //移动电话
        private string _email;                //电邮地址
        private string _phone;                //联系电话
        private string _fax;                  //传真号码
        /// <summary>
        /// Zero until assigned; nothing here limits its range.
        /// </summary>
        private int _cstscale;                //规模
        private string _areaCode;             //地区编码
        private string _address;              //地址
        private string _lastId;               //最后修改人员.
        /// <summary>
        /// A string here, unlike City.LastTime, so no date parsing or format check happens on
        /// assignment.
        /// </summary>
        private string _lastTime;             //最后修改的时间.
        private string _client;
        /// <summary>
        /// Null until assigned; the Group object is shared by reference, so changing its flags
        /// through one customer is seen by every holder of the same instance.
        /// </summary>
        private Group g;
        private CustomerClientInfo customerclientinfo;
        #endregion

        #region Property
        /// <summary>
        /// 记录标识.
        /// </summary>
        public string id { get => recordid; set => recordid = value; }
        /// <summary>
        /// 企业名称.
        /// </summary>
        public string name { get => _name; set => _name = value; }
        /// <summary>
        /// 简称.
        /// </summary>
        public string mnemonic { get => _mnemonic; set => _mnemonic = value; }
        /// <summary>
        /// 店铺名称.
        /// </summary>
        public string shopName { get => _shopName; set => _shopName = value; }
        /// <summary>
        /// 联系人.
        /// </summary>
        public string linkman { get => _linkman; set => _linkman = value; }
        /// <summary>
        /// 移动电话.
        /// </summary>
        public string mobile { get => _mobile; set => _mobile = value; }
        /// <summary>
        /// 电邮地址.
        /// </summary>
        public string email { get => _email; set => _email = value; }
        /// <summary>
        /// 联系电话.
        /// </summary>
        public string phone { get => _phone; set => _phone = value; }
        /// <summary>
        /// 传真号码.
        /// </summary>
        public string fax { get => _fax; set => _fax = value; }
        /// <summary>
        /// 规模.
        /// </summary>
        public int cstscale { get => _cstscale; set => _cstscale = value; }
        /// <summary>
        /// 地区编码.
        /// </summary>
        public string areaCode { get => _areaCode; set => _areaCode = value; }
        /// <summary>
        /// 地址.
        /// </summary>
        public string address { get => _address; set => _address = value; }

        public string lastId { get => _lastId; set => _lastId = value; }
        /// <summary>
        /// 最后修改的时间.
        /// </summary>
        public string lastTime { get => _lastTime; set => _lastTime = value; }

        /// <summary>
        /// Stored and returned as given; nothing in this class reads it.
        /// </summary>
        public string client { get => _client; set => _client = value; }

        public Group group { get => g; set => g = value; }

        /// <summary>
        /// Named the same as its type; held by reference and null until assigned.
        /// </summary>
        public CustomerClientInfo CustomerClientInfo { get => customerclientinfo; set => customerclientinfo = value; }

        /// <summary>
        /// Balance state copied in by AccountBll.GetAccountBalance: expiry flag, balance, product,
        /// cloud-nesting kind, recharge switch, campaign flag, period as display dates and coins.
        /// </summary>
        public bool IsExpire { get; set; }
        public decimal Balance { get; set; }
        public string Product { get; set; }
        public int AlyKind { get; set; }
        public int Recharge { get; set; }
        public bool IsCampaign { get; set; }
        public string BeginAt { get; set; }
        public string ExpireAt { get; set; }
        public string Coin { get; set; }

        /// <summary>
        /// Cover image path on the server, the server address it is under, and the local file
        /// CustomerBll downloads it to.
        /// </summary>
        public string CoverImage { get; set; }
        public string BaseDomain { get; set; }
        public string CoverImagePath { get; set; }

        /// <summary>
        /// The tenant's switches, attached by CustomerBll.GetCustomerInfo.
        /// </summary>
        public ClientInfo ClientInfo { get; set; }
        #endregion
    }
}
