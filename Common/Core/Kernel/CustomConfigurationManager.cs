/*
 * The program's appSettings (App.config), readable by key, with Save to write one setting back to
 * the program's configuration file and reload the section.
 */
using System.Collections.Specialized;
using System.Configuration;

namespace Core.Kernel
{
    public static class CustomConfigurationManager
    {
        public static NameValueCollection AppSettings => ConfigurationManager.AppSettings;

        public static void Save(string key, string value)
        {
            var config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            if (config.AppSettings.Settings[key] == null)
                config.AppSettings.Settings.Add(key, value);
            else
                config.AppSettings.Settings[key].Value = value;
            config.Save(ConfigurationSaveMode.Modified);
            ConfigurationManager.RefreshSection("appSettings");
        }
    }
}
