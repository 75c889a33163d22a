/*
 * A paged query sent to the server: {"page":p,"size":s,"query":<T>}, where T holds the search
 * fields of that list (car query, print-log filter, transaction dates ...).
 */
using Newtonsoft.Json;

namespace Common.Model
{
    public class Querying<T>
    {
        [JsonProperty("page")]
        public int Page { get; set; }

        [JsonProperty("size")]
        public int Size { get; set; }

        [JsonProperty("query")]
        public T Query { get; set; }
    }
}
