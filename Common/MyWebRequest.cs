/*
 * The program's one HTTP client. HttpGet and HttpPost send a request to a full address with the
 * headers in Config.Pairs (the sign-in token once logged in) and return the reply body as text;
 * a POST sends its data as JSON. A reply with an error status still
 * returns its body, so the caller reads the server's envelope; a call that gets no reply at all
 * throws (WebException). Config is shared by all calls: each call records its address and method
 * there, and a POST its body, which Apis.SetResult logs.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using Common.Feature;
using Common.Model;
using Newtonsoft.Json;

namespace Common
{
    public static class MyWebRequest
    {
        public static HttpOptions Config { get; } = new HttpOptions();

        public static void SetConfig(Action<HttpOptions> setter)
        {
            setter?.Invoke(Config);
        }

        public static string HttpGet(string url)
        {
            Config.Url = url;
            Config.Method = "GET";
            return Send(url, "GET", null);
        }

        public static string HttpPost(string url, object data)
        {
            var body = JsonConvert.SerializeObject(data);
            Config.Url = url;
            Config.Method = "POST";
            Config.PostEntity = body;
            return Send(url, "POST", body);
        }

        /// <summary>
        /// Apis calls this for replies configured as AES-encrypted (Config.Encypt == Aes). No key
        /// or IV for those replies is known here, so nothing is decrypted: the result is null and
        /// Apis keeps the reply as it came. The program runs with EncryptType.None.
        /// </summary>
        public static Result<T> ExcuteSetDecrptyResult<T>(Result<T> result)
        {
            return null;
        }

        private static string Send(string url, string method, string body)
        {
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = method;
            if (Config.Pairs != null)
            {
                foreach (var pair in Config.Pairs)
                    request.Headers[pair.Key] = pair.Value;
            }
            if (body != null)
            {
                var bytes = Encoding.UTF8.GetBytes(body);
                request.ContentType = "application/json; charset=utf-8";
                request.ContentLength = bytes.Length;
                using (var stream = request.GetRequestStream())
                    stream.Write(bytes, 0, bytes.Length);
            }
            try
            {
                using (var response = request.GetResponse())
                    return Read(response);
            }
            catch (WebException ex) when (ex.Response != null)
            {
                using (var response = ex.Response)
                    return Read(response);
            }
        }

        private static string Read(WebResponse response)
        {
            using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                return reader.ReadToEnd();
        }
    }
}
