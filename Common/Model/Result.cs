/*
 * The reply envelope of every server call (Apis.Post / RequestPostResult / GetJson / ReuqestGet).
 *
 * Wire format (JSON, UTF-8; names matched without regard to case):
 *   {"success":true,"code":"0","message":"","data":<T>}
 *   success  bool    true when the call did what was asked
 *   code     string  "0" on success (Res.Code); other codes on failure, e.g. "15" (account offline
 *                    / session ended) and "99" (no balance data), which AccountBll reacts to
 *   message  string  text shown to the user on failure
 *   data     T       the payload; a paged payload is {"total":n,"page":p,"size":s,"list":[...]}
 * A failed call answers success:false with a code and a message (data may be null).
 *
 * The Bll files read the same envelope under the names of the call styles they were written for:
 * Content (Apis), Rel/Msg (service-centre calls), IsOk (print-log calls), IsSuccess (BasicApis);
 * those names are aliases here and are not sent.
 */
using Common.Extensions;
using Newtonsoft.Json;

namespace Common.Model
{
    public class Result<T> : IResult
    {
        [JsonProperty("success")]
        public bool Success { get; set; }

        [JsonProperty("code")]
        public string Code { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }

        [JsonProperty("data")]
        public T Data { get; set; }

        [JsonIgnore]
        public T Content { get => Data; set => Data = value; }

        [JsonIgnore]
        public bool Rel { get => Success; set => Success = value; }

        [JsonIgnore]
        public string Msg { get => Message; set => Message = value; }

        [JsonIgnore]
        public bool IsOk => Success;

        [JsonIgnore]
        public bool IsSuccess => Success;

        /// <summary>
        /// The envelope as JSON text, as Apis logs it.
        /// </summary>
        public override string ToString()
        {
            return this.ToJson();
        }
    }
}
