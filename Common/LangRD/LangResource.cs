/*
 * The text lookup by key the canvas dialogs use (LangResource.Instance.TransString); it reads the
 * same texts as LanguageResource.LanguageHelper.
 */
namespace LangRD
{
    public class LangResource
    {
        public static LangResource Instance { get; } = new LangResource();

        public string TransString(string key)
        {
            return LanguageResource.LanguageHelper.GetString(key);
        }
    }
}
