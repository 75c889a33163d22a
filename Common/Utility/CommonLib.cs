/*
 * JSON helpers of the entities: DeserializeObject reads a JSON text into an object.
 */
using Newtonsoft.Json;

namespace Utility
{
    public static class CommonLib
    {
        public static T DeserializeObject<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
