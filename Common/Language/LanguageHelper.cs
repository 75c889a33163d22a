/*
 * Text lookup for the Frame screens. Texts are read from Language/<culture>.txt beside the
 * program (lines "key=text"), zh-CN's where the culture has no file; a key with no text comes
 * back as the key itself. Culture is the
 * language in use; setting it reloads the texts.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace LanguageResource
{
    public static class LanguageHelper
    {
        private static Dictionary<string, string> texts = Load(CultureInfo.CurrentUICulture);
        private static CultureInfo culture = CultureInfo.CurrentUICulture;

        public static CultureInfo Culture
        {
            get => culture;
            set
            {
                culture = value;
                texts = Load(value);
            }
        }

        public static string GetString(string key)
        {
            if (key == null)
                return string.Empty;
            string text;
            return texts.TryGetValue(key, out text) ? text : key;
        }

        private static Dictionary<string, string> Load(CultureInfo value)
        {
            var result = new Dictionary<string, string>();
            var file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Language", value.Name + ".txt");
            if (!File.Exists(file))
                file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Language", "zh-CN.txt");
            if (!File.Exists(file))
                return result;
            foreach (var line in File.ReadAllLines(file))
            {
                var i = line.IndexOf('=');
                if (i > 0)
                    result[line.Substring(0, i).Trim()] = line.Substring(i + 1);
            }
            return result;
        }
    }

    public static class LanguageHelperExtensions
    {
        /// <summary>
        /// Texts may carry "\n" written out; this turns it into line breaks.
        /// </summary>
        public static string GetString(string text)
        {
            return text?.Replace("\\n", Environment.NewLine);
        }
    }
}
