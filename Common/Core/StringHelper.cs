/*
 * Texts of the resource library, by key (e.g. "Business.Entity.BalanceEntity.VIP"). They are read
 * from the language texts; a key with no text comes back as the key itself.
 */
using LanguageResource;

namespace Core
{
    public static class StringHelper
    {
        public static string GetStrValueByReslib(string key)
        {
            return LanguageHelper.GetString(key);
        }
    }
}
