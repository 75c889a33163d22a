/*
 * Turns configured values into the form the screens select by. BrandNameConverter gives the start
 * brand of a car category: InitBrand names one brand for all categories ("Alpha") or one per
 * category id ("c1:Alpha;c2:Beta"); a category with no entry of its own takes the plain one.
 */
namespace Common.Base
{
    public static class ConverterFactory
    {
        public static string BrandNameConverter(string category, string brands)
        {
            string all = string.Empty;
            foreach (var entry in (brands ?? string.Empty).Split(';'))
            {
                var parts = entry.Split(':');
                if (parts.Length == 1)
                    all = parts[0].Trim();
                else if (parts[0].Trim() == category)
                    return parts[1].Trim();
            }
            return all;
        }
    }
}
