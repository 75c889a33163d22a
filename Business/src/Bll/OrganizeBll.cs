/*
 * Looks up merchant entries by id in the current string through Tool.GetProtoList. MerchantCheck
 * counts the matches, and MerchantAsset decodes the first match's Base64 Asset into bytes.
 */
using Common;
using Common.Http;
using Business.Entity;
using Common.Security;
using Common.UIFrame.Utils;
using System;
using System.Collections.Generic;

namespace Business.Bll
{
    public class OrganizeBll
    {
        public static int MerchantCheck(Guid merchantId, string current)
        {
            List<MerchantList> merchantList = Tool.Instance.GetProtoList<MerchantCurrent,MerchantList>(current, k => k.MerchantId == merchantId);
            // Returns 0 when no entry carries the id.
            return merchantList.Count;
        }

        public static byte[] MerchantAsset(Guid merchantId, string current)
        {
            // Requires at least one match, which MerchantCheck can confirm; with none, the [0]
            // index throws.
            return Comfort.Common.Encryption.Utils.Instance.Base64String2Stream(Tool.Instance.GetProtoList<MerchantCurrent, MerchantList>(current, k => k.MerchantId == merchantId)[0].Asset);
        }
    }
}
