/*
 * Holds one shared dictionary of vehicle photo bitmaps keyed by string; it is null until a caller
 * assigns it, and the setter can replace the whole dictionary.
 */
using System.Collections.Generic;

namespace Business.Cache
{
    public class VehiclePhotoCache
    {
        private static readonly VehiclePhotoCache cache = new VehiclePhotoCache();
        public Dictionary<string, System.Windows.Media.Imaging.BitmapImage> VehiclePhotoBitmapDic { get => vehiclephotobitmapdic; set => vehiclephotobitmapdic = value; }
        public static VehiclePhotoCache Instance => cache;

        private Dictionary<string, System.Windows.Media.Imaging.BitmapImage> vehiclephotobitmapdic;

        private VehiclePhotoCache()
        {
        }
    }
}
