/*
 * Request to download photos by id that also names the client's operating system and device,
 * passed on as an IInput.
 */
using Business.Interface;

namespace Business.Entity.VehiclePicture
{
    public class PhotoDownLoadInput : IInput
    {
        string _operatingSystem;
        string _device;
        string[] _ids;

        public string OperatingSystem { get => _operatingSystem; set => _operatingSystem = value; }
        public string device { get => _device; set => _device = value; }
        public string[] Ids { get => _ids; set => _ids = value; }
    }
}
