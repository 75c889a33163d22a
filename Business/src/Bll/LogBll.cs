/*
 * Re-uploads a log entry by posting LogInput to the log-save endpoint and reports whether the
 * server confirmed it.
 */
using Business.Entity.Customer;
using Business.Entity.Log;
using Common;
using Common.Http;
using Common.Model;
using System.Threading.Tasks;

namespace Business.Bll
{
    public class LogBll
    {
        private static readonly LogBll cache = new LogBll();
        public static LogBll Instance => cache;

        /// <summary>
        /// 日志重传
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public bool UpLoadLog(LogInput input)
        {
            var result = new Result<bool?>();
            Task.Current.Run(() =>
            {
                result = Apis.Log_Save.
                    Post<bool?>(input);

            }).AsyncWait(s => result.Message = s);
            // A null or missing bool from the server counts as failure.
            return result.Data ?? false;
        }
    }
}
