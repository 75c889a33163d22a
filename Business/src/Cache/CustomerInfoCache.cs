/*
 * Gives the rest of the client its customer settings. The customer entity, client info and Sniffer
 * are read live from SessionContext on every access. The other flags and strings sit in private
 * fields that have getters only; Load copies them from the client info whenever SessionContext
 * gets a customer record, and until then each keeps its initial value: zero for most ints, an empty
 * string for some strings, null for others, and -1 for Inch. The shared instance is built on the
 * first read of Instance, although the public constructor still allows separate instances.
 */
using Business.Bll;
using Business.Entity;
using Business.Entity.Customer;
using Common;
using Common.Model;
using Common.Session;
using Common.UIFrame.Core;
using System;
using System.Security.Cryptography;
using System.Windows;

namespace Business.Cache
{
    public class CustomerInfoCache
    {
        public static CustomerInfoCache Instance => _instance.Value;

        private static Lazy<CustomerInfoCache> _instance;
        public CustomerInfoEntity CustomerInfoEntity => SessionContext.Instance.CustomerInfoEntity;
        public ClientInfo ClientInfo => SessionContext.Instance.ClientInfo;
        public int Sniffer => SessionContext.Instance.Sniffer;
        public int TivenCut => tivencut;
        public int SagaCut => sagaCut;
        public string CutOnly => _cutOnly;
        public int Mantis => mantis;
        public int MantisBasf => mantisBasf;
        public int MimakiCut => mimakicut;

        public int TenethCut => tenethCut;

        public int ComPrinter => comprinter;
        public string ExpandBetween => _expandBetween;

        public string Printer => _printer;
        public string PrinterDisable => _printerDisable;

        public string CutSubmitConfirm => _cutSubmitConfirm;
        public string CutSendConfirm => _cutSendConfirm;
        public int VehiclePhoto => vehiclephoto;
        public int DataShare => datashare;
        public int CutCoupon => cutCoupon;
        public int IsComment => iscomment;
        public string IsCarBackImg => iscarbackimg;

        public int Inch => inch;

        public int AlyKind => _alyKind;
        public int Recharge => _recharge;

        public string Profile => _profile;

        public bool IsCampaign => _isCampaign;
        int tivencut = 0;
        int sagaCut = 0;
        string _cutOnly = "";
        int mantis = 0;
        int mantisBasf = 0;
        int mimakicut = 0;
        int tenethCut = 0;
        int comprinter = 0;
        string _expandBetween = "";
        string _printer;
        string _printerDisable;
        string _cutSubmitConfirm;
        string _cutSendConfirm;
        int vehiclephoto = 0;
        int datashare = 0;
        int cutCoupon = 0;
        int iscomment = 0;
        string iscarbackimg = "";
        /// <summary>
        /// Inch starts at -1, unlike the other int settings, which start at zero.
        /// </summary>
        int inch = -1;
        int _alyKind;
        int _recharge;
        string _profile;
        bool _isCampaign;

        static CustomerInfoCache()
        {
            // Lazy with only a factory uses its default thread-safe mode, so concurrent first
            // reads of Instance still build a single object.
            _instance = new Lazy<CustomerInfoCache>(() => new CustomerInfoCache());
        }

        public CustomerInfoCache()
        {
        }

        /// <summary>
        /// Copies the switches of the given client info into this cache; null leaves them as they are.
        /// </summary>
        public void Load(ClientInfo info)
        {
            if (info == null) return;
            tivencut = info.TivenCut; sagaCut = info.SagaCut; _cutOnly = info.CutOnly;
            mantis = info.Mantis; mantisBasf = info.MantisBasf; mimakicut = info.MimakiCut;
            tenethCut = info.TenethCut; comprinter = info.ComPrinter; _expandBetween = info.ExpandBetween;
            _printer = info.Printer; _printerDisable = info.PrinterDisable;
            _cutSubmitConfirm = info.CutSubmitConfirm; _cutSendConfirm = info.CutSendConfirm;
            vehiclephoto = info.VehiclePhoto; datashare = info.DataShare; cutCoupon = info.CutCoupon;
            iscomment = info.IsComment; iscarbackimg = info.IsCarBackImg; inch = info.Inch;
            _alyKind = info.AlyKind; _recharge = info.Recharge; _profile = info.Profile;
        }
    }

    //扩展CustomerInfoCache类方法
    public static class CustomerCacheExtensions
    {
        /// <summary>
        /// Reads the shared instance rather than its receiver; an AlyKind of 1 or 2 counts as true,
        /// and any other value, including the default 0, counts as false.
        /// </summary>
        public static bool IsAly(this CustomerInfoCache cache)
        {
            return CustomerInfoCache.Instance.AlyKind == 1 || CustomerInfoCache.Instance.AlyKind == 2;
        }
    }
}
