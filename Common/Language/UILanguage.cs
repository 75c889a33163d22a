/*
 * The languages the program offers: culture name → name shown in the language menu.
 */
using System.Collections.Generic;

namespace UILangRD
{
    public static class Language
    {
        public static List<KeyValuePair<string, string>> CountryEnum()
        {
            return new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("zh-CN", "简体中文"),
                new KeyValuePair<string, string>("en-US", "English"),
            };
        }
    }
}
