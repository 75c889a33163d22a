/*
 * Plain holder for token identity fields. The id, name, role, customer number and tenant number
 * are kept as strings, and the user status is kept as an enum.
 */
namespace Business.Token
{
    public class AppToken
    {
        private string _id;
        private string _name;
        private string _role;
        private string _customerId;
        private string _tenantId;
        /// <summary>
        /// Status holds the enum's default value until it is assigned.
        /// </summary>
        private EnumUserStatus _status;

        public string Id { get => _id; set => _id = value; }
        public string Name { get => _name; set => _name = value; }
        public string Role { get => _role; set => _role = value; }
        public string CustomerId { get => _customerId; set => _customerId = value; }
        public string TenantId { get => _tenantId; set => _tenantId = value; }
        public EnumUserStatus Status { get => _status; set => _status = value; }
    }
}
