/*
 * The short name the canvas code uses for the text lookup; it reads the same texts as
 * LanguageResource.LanguageHelper (a key without text comes back as the key).
 */
namespace Common.Language
{
    public static class strRes
    {
        public static string GetString(string key)
        {
            return LanguageResource.LanguageHelper.GetString(key);
        }
    }
}
