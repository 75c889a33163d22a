/*
 * JSON helpers over Newtonsoft.Json. ToSafeObject never throws: text that is empty or does not
 * parse gives null (default); a null member value is skipped, so a refusal's "data":null leaves a
 * Result<bool> with its default Data instead of failing the whole reply. FormatJson indents JSON text for the log and throws on text that is
 * not JSON (Apis.LogJson catches that). ToJson writes any object as JSON text.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Common.Extensions
{
    public static class JsonExtensions
    {
        public static T ToSafeObject<T>(this string json)
        {
            if (string.IsNullOrWhiteSpace(json)) return default(T);
            try
            {
                return JsonConvert.DeserializeObject<T>(json, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
            }
            catch (Exception)
            {
                return default(T);
            }
        }

        /// <summary>
        /// Copies an object into another type through its JSON form.
        /// </summary>
        public static T ToSafeObject<T>(this object obj)
        {
            if (obj == null) return default(T);
            return obj.ToJson().ToSafeObject<T>();
        }

        /// <summary>
        /// The object as a JSON tree; text is parsed when it is JSON and kept as a plain value
        /// when it is not.
        /// </summary>
        public static JToken ToSafeObject(this object obj)
        {
            if (obj == null) return JValue.CreateNull();
            if (obj is string text)
            {
                try
                {
                    return JToken.Parse(text);
                }
                catch (Exception)
                {
                    return new JValue(text);
                }
            }
            try
            {
                return JToken.FromObject(obj);
            }
            catch (Exception)
            {
                return new JValue(obj.ToString());
            }
        }

        public static string FormatJson(this string json)
        {
            return JToken.Parse(json).ToString(Formatting.Indented);
        }

        public static string FormatJson(this JToken token)
        {
            return token.ToString(Formatting.Indented);
        }

        public static string ToJson(this object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }
    }
}
