/*
 * Defines the request shapes for print queries, all IInput types with plain get and set properties
 * over private fields. DataInput names an account, os and device along with arrays of nos and ids,
 * and PrinterQueryInput carries a list of Device entries. PrintLogInput holds the filters for a
 * print log search, and PrintReportInput asks for a report by account, customer and no with a
 * length. Nothing is checked or converted before the values leave the client.
 */
using System.Collections.Generic;

namespace Business.Entity.print
{
    public class DataInput : Interface.IInput
    {
        private string accountIdField;

        private string osField;

        /// <summary>
        /// A plain string, not the Device type declared in this same namespace.
        /// </summary>
        private string deviceField;
        
        /// <summary>
        /// Both arrays start as null, so a caller that leaves one unset passes null rather than an
        /// empty array. The setter stores the caller's array reference, so later changes to that
        /// array show through here.
        /// </summary>
        private string[] nosField;
        
        private string[] idsField;

        public string accountId {
            get {
                return this.accountIdField;
            }
            set {
                this.accountIdField = value;
            }
        }

        public string os {
            get {
                return this.osField;
            }
            set {
                this.osField = value;
            }
        }

        public string device {
            get {
                return this.deviceField;
            }
            set {
                this.deviceField = value;
            }
        }

        public string[] nos
        {
            get {
                return this.nosField;
            }
            set {
                this.nosField = value;
            }
        }

        public string[] ids {
            get {
                return this.idsField;
            }
            set {
                this.idsField = value;
            }
        }

    }

    public class PrinterQueryInput : Interface.IInput
    {
        /// <summary>
        /// Stores the list reference as given. It is null until a caller assigns one, because this
        /// class never creates a list itself.
        /// </summary>
        private System.Collections.Generic.List<Device> devicesField;

        public System.Collections.Generic.List<Device> Devices {
            get {
                return this.devicesField;
            }
            set {
                this.devicesField = value;
            }
        }
    }

    public class PrintLogInput : Interface.IInput {
        private string keyField;

        private string noField;

        /// <summary>
        /// start and end are kept as strings, so any date or range format is up to the caller;
        /// nothing here parses or compares them.
        /// </summary>
        private string startField;

        private string endField;

        private string paymentNoField;

        private string customerField;

        /// <summary>
        /// status is a free string rather than a bool or enum, so this type does not limit its
        /// allowed values.
        /// </summary>
        private string statusField;

        public string key {
            get {
                return this.keyField;
            }
            set {
                this.keyField = value;
            }
        }

        public string no {
            get {
                return this.noField;
            }
            set {
                this.noField = value;
            }
        }

        public string start {
            get {
                return this.startField;
            }
            set {
                this.startField = value;
            }
        }

        public string end {
            get {
                return this.endField;
            }
            set {
                this.endField = value;
            }
        }

        public string paymentNo {
            get {
                return this.paymentNoField;
            }
            set {
                this.paymentNoField = value;
            }
        }

        public string customer {
            get {
                return this.customerField;
            }
            set {
                this.customerField = value;
            }
        }

        public string status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
    }

    public class PrintReportInput : Interface.IInput {
        private string accountIdField;

        private string customerIdField;

        private string noField;

        /// <summary>
        /// An int, so an unset length reads as 0 rather than being absent.
        /// </summary>
        private int lengthField;

        public string accountId {
            get {
                return this.accountIdField;
            }
            set {
                this.accountIdField = value;
            }
        }

        public string customerId {
            get {
                return this.customerIdField;
            }
            set {
                this.customerIdField = value;
            }
        }

        public string no {
            get {
                return this.noField;
            }
            set {
                this.noField = value;
            }
        }

        public int length {
            get {
                return this.lengthField;
            }
            set {
                this.lengthField = value;
            }
        }
    }
}
