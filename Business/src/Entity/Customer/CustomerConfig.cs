/*
 * Pairs a name with a client value, both strings in private fields behind get/set properties, so
 * either reads null until assigned.
 */
namespace Business.Entity.Customer
{
    public class CustomerConfig
    {
        private string _name;
        private string _client;
        public string name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        public string client
        {
            get
            {
                return _client;
            }
            set
            {
                _client = value;
            }
        }
    }
}
