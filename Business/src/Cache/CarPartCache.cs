/*
 * Loads the car-part list from the service, or from a JSON file when the service gives nothing,
 * and keeps it on one shared instance. SetCarPartInfoList must run before CarPartInfoList is read,
 * otherwise the list is null.
 */
using Business.Entity.CarPart;
using Common;
using System.Collections.Generic;

namespace Business.Cache
{
    public class CarPartCache
    {
        private static readonly CarPartCache cache = new CarPartCache();
        public static CarPartCache Instance => cache;
        public List<CarPartInfo> CarPartInfoList => carpartinfolist;
        private List<CarPartInfo> carpartinfolist;

        private CarPartCache()
        {
        }

        public void SetCarPartInfoList()
        {
            List<CarPartInfo> AllCarPartList = Business.Bll.VehiclePictureBll.Instance.GetPartList(new Common.Model.Querying<dataInput>());
            if (AllCarPartList!=null&& AllCarPartList.Count>0)
            {
                // Drops the entry with LibId 5 under ParentLibId 141; when no entry matches, Find
                // returns null and Remove leaves the list unchanged.
                CarPartInfo most = AllCarPartList.Find(x=>x.LibId==5&&x.ParentLibId==141);
                AllCarPartList.Remove(most);
                carpartinfolist = AllCarPartList;
            }
            else
            {
                // A null or empty service result falls back to the file named 1.json in the
                // car-part folder, which is then filtered the same way.
                string filepath = $"{AppPaths.Current.CarPartInfo}\\1.json";
                AllCarPartList = ConfigurationManager.ReadFile<List<CarPartInfo>>(filepath);
                CarPartInfo most = AllCarPartList.Find(x => x.LibId == 5 && x.ParentLibId == 141);
                AllCarPartList.Remove(most);
                carpartinfolist = AllCarPartList;
            }
        }
    }
}
