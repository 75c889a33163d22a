/*
 * Request that lists the ids of the records to audit, passed on as an IInput.
 */
using Business.Interface;

namespace Business.Entity.VehiclePicture
{
    public class AuditInput : IInput
    {
        string[] _ids;

        public string[] ids { get => _ids; set => _ids = value; }
    }
}
