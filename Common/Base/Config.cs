/*
 * The client's start settings, read from the program's appSettings (App.config) each time:
 * InitBrand is the brand the car pickers start at, PreDataCategory the car category they start in
 * (its id); both empty when not set.
 */
using Core.Kernel;

namespace Common.Base
{
    public class Config
    {
        public static Config Instance { get; } = new Config();

        public LoginConfig GetLoginConfig()
        {
            return new LoginConfig
            {
                InitBrand = CustomConfigurationManager.AppSettings["InitBrand"] ?? string.Empty,
                PreDataCategory = CustomConfigurationManager.AppSettings["PreDataCategory"] ?? string.Empty
            };
        }
    }

    public class LoginConfig
    {
        public string InitBrand { get; set; }

        public string PreDataCategory { get; set; }
    }
}
