/*
 * XAML text from the language texts: Text="{lang:Lang _Login}" gives LanguageHelper.GetString for
 * the key when the element is loaded (a window opened after a language change shows the new one).
 */
using System;
using System.Windows.Markup;

namespace LanguageResource
{
    [MarkupExtensionReturnType(typeof(string))]
    public class LangExtension : MarkupExtension
    {
        public LangExtension()
        {
        }

        public LangExtension(string key)
        {
            Key = key;
        }

        [ConstructorArgument("key")]
        public string Key { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return LanguageHelper.GetString(Key);
        }
    }
}
