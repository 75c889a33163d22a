/*
 * Reads the client's JSON data files (e.g. the car part list kept beside the program) into
 * objects. Not System.Configuration.ConfigurationManager: code in namespace Common.* that means
 * that one must name it in full.
 */
using System.IO;
using Newtonsoft.Json;

namespace Common
{
    public static class ConfigurationManager
    {
        public static T ReadFile<T>(string path)
        {
            return JsonConvert.DeserializeObject<T>(File.ReadAllText(path));
        }
    }
}
