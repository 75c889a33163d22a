/*
 * Shares four car-type numbers across the program through one static instance; the public fields
 * start at zero until assigned.
 */
namespace Business.Cache
{
    public class CarInfoCache
    {
        private static readonly CarInfoCache cache = new CarInfoCache();
        public static CarInfoCache Instance => cache;

        public int LogCarType;
        public int UDataCarType;
        public int EvveNorType;
        public int SysCarType;

        private CarInfoCache()
        {
        }
    }
}
