/*
 * Text lookup for the Frame screens. Texts are read from Language/<culture>.txt beside the
 * program and the parts' Language/<part>.<culture>.txt (lines "key=text"), zh-CN's where the
 * culture has no file; a key with no text comes
 * back as the key itself. Culture is the
 * language in use; setting it reloads the texts.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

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

        /// <summary>
        /// A name as it compares with a name list: full-width letters and spaces become plain
        /// ones (Unicode compatibility form), blank runs one space, the ends trimmed; letter case
        /// stays. Null gives an empty string.
        /// </summary>
        public static string NormalizeName(string name)
        {
            if (string.IsNullOrEmpty(name))
                return string.Empty;
            return System.Text.RegularExpressions.Regex.Replace(name.Normalize(System.Text.NormalizationForm.FormKC), @"\s+", " ").Trim();
        }

        private static Dictionary<string, string> Load(CultureInfo value)
        {
            var result = new Dictionary<string, string>();
            var dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Language");
            if (!Directory.Exists(dir))
                return result;
            // <culture>.txt and the parts' own <part>.<culture>.txt (CanvasView.zh-CN.txt, ...)
            var files = value.Name.Length == 0 ? new string[0] : Directory.GetFiles(dir, "*" + value.Name + ".txt");
            if (files.Length == 0)
                files = Directory.GetFiles(dir, "*zh-CN.txt");
            foreach (var line in files.SelectMany(File.ReadAllLines))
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
