/*
 * Holds one shared list of chosen tag strings; the list is created empty and has no setter, so
 * callers change it in place.
 */
using Common.Model;
using System.Collections.Generic;

namespace Business.Cache
{
    public class VehicleCache
    {
        private static readonly VehicleCache cache = new VehicleCache();
        public static VehicleCache Instance => cache;
        public List<string> ChoiceTags => choicetags;
        List<string> choicetags = new List<string>();

        private VehicleCache()
        {
        }
    }
}
