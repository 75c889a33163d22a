/*
 * The shared settings of MyWebRequest (MyWebRequest.Config): the last call's address, method and
 * body, the headers sent with every call (Pairs, e.g. the sign-in token) and the reply encryption.
 * Apis.SetOption / SetOptionFirst copy these fields in; Apis.SetResult reads them back for its log.
 */
using System.Collections.Generic;

namespace Common.Feature
{
    public class HttpOptions
    {
        public string Url { get; set; }

        public string ResuestBodyData { get; set; }

        public string ResuestBodyType { get; set; }

        public string Method { get; set; }

        public EncryptType Encypt { get; set; } = EncryptType.None;

        /// <summary>
        /// Headers sent with every request.
        /// </summary>
        public IDictionary<string, string> Pairs { get; set; } = new Dictionary<string, string>();

        /// <summary>
        /// The body text of the last POST.
        /// </summary>
        public object PostEntity { get; set; }
    }
}
