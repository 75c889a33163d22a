/*
 * The tenant's merchant list as OrganizeBll reads it: a protobuf message (MerchantCurrent) holding
 * one entry per merchant with its id and its asset in Base64.
 */
using ProtoBuf;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Business.Entity
{
    [ProtoContract]
    public class MerchantCurrent : IEnumerable<MerchantList>
    {
        [ProtoMember(1)]
        public List<MerchantList> Merchants { get; set; } = new List<MerchantList>();

        public IEnumerator<MerchantList> GetEnumerator() => Merchants.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    [ProtoContract]
    public class MerchantList
    {
        [ProtoMember(1)]
        public Guid MerchantId { get; set; }

        [ProtoMember(2)]
        public string Asset { get; set; }
    }
}
