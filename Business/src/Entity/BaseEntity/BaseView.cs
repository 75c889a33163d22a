/*
 * Holds the fields shared by base records: id, tenant, creator, creation and last-change times,
 * and a delete flag, each backed by its own private field.
 */
using System;

namespace Business.Entity.BaseEntity
{
    public class BaseView
    {
        private string _id;
        private string _tenantId;
        private string _creatorId;
        private DateTime _CreationTime;
        private string _LastId;
        private DateTime _LastTime;
        private bool _IsDelete;

        /// <summary>
        /// All properties are virtual so a derived record can override how any of them is read or
        /// written.
        /// </summary>
        public virtual string Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public virtual string TenantId
        {
            get { return _tenantId; }
            set { _tenantId = value; }
        }

        public virtual string CreatorId
        {
            get { return _creatorId; }
            set { _creatorId = value; }
        }

        public virtual DateTime CreationTime
        {
            get { return _CreationTime; }
            set { _CreationTime = value; }
        }

        public virtual string LastId
        {
            get { return _LastId; }
            set { _LastId = value; }
        }
        public virtual DateTime LastTime
        {
            get { return _LastTime; }
            set { _LastTime = value; }
        }

        /// <summary>
        /// A plain flag: nothing here removes or hides a record when it is true.
        /// </summary>
        public virtual bool IsDelete
        {
            get { return _IsDelete; }
            set { _IsDelete = value; }
        }
    }
}
