/*
 * The customer's record for the session and the client switches that came with it. ClientInfo
 * and Sniffer are read from the customer record, so they follow whatever record is stored; storing
 * a record also loads its switches into CustomerInfoCache.
 */
using Business.Cache;
using Business.Entity;
using Business.Entity.Customer;

namespace Common.Session
{
    public class SessionContext
    {
        public static SessionContext Instance { get; } = new SessionContext();

        private CustomerInfoEntity customerInfoEntity = new CustomerInfoEntity();

        public CustomerInfoEntity CustomerInfoEntity
        {
            get { return customerInfoEntity; }
            set { customerInfoEntity = value; CustomerInfoCache.Instance.Load(ClientInfo); }
        }

        public ClientInfo ClientInfo => CustomerInfoEntity?.ClientInfo;

        public int Sniffer => ClientInfo?.Sniffer ?? 0;
    }
}
