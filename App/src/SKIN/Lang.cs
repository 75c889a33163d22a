/*
 * Localized texts of the SKIN controls and their callers, by key, from the client's language
 * texts; a key with no text comes back as the key itself.
 */
using LanguageResource;

namespace SKIN
{
    public static class Lang
    {
        public static string Get(string key)
        {
            return LanguageHelper.GetString(key);
        }
    }
}
