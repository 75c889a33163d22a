using Business.Entity.Comment;
using Business.Entity.Comment.input;
using Business.Entity.Comment.output;
using Business.Entity.VehiclePicture;
using Common;
using Common.Utils;
using Common.Model;
using Common.Http;

namespace Business.Bll
{
    /// <summary>
    /// 场景点评
    /// </summary>
    public class CommentBll
    {

        private static readonly CommentBll cache = new CommentBll();

        public static CommentBll Instance => cache;

        /// <summary>
        /// 场景点评
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public string CommentPrintSubmit(CommentPrintInput input)
        {
            var result = new Result<string>();
            Task.Current.Run(() =>
            {
                result = WebClient<Result<string>>.RestPost("comment/portrait/print/save",
                     request: input, token: AppSession.Account.Token, requesttimeout: Constant.WritingTimeOut);

            }).AsyncWait(s =>
            {
                result.Message = s;
            });
            if (result == null || result.Data == null)
            {
                return "false";
            }
            return result.Data;
        }

        /// <summary>
        /// 场景点评
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public string CommentFileSubmit(CommentPrintInput input)
        {
            var result = new Result<string>();
            Task.Current.Run(() =>
            {
                result = WebClient<Result<string>>.RestPost("comment/portrait/file/save",
                     request: input, token: AppSession.Account.Token, requesttimeout: Constant.WritingTimeOut);

            }).AsyncWait(s =>
            {
                result.Message = s;
            });
            if (result == null || result.Data == null)
            {
                return "false";
            }
            return result.Data;
        }

        /// <summary>
        /// 场景点评
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public string CommentEvvenorSubmit(CommentPrintInput input)
        {
            var result = new Result<string>();
            Task.Current.Run(() =>
            {
                result = WebClient<Result<string>>.RestPost("comment/portrait/evvenor/save",
                     request: input, token: AppSession.Account.Token, requesttimeout: Constant.WritingTimeOut);

            }).AsyncWait(s =>
            {
                result.Message = s;
            });
            if (result == null || result.Data == null)
            {
                return "false";
            }
            return result.Data;
        }

        /// <summary>
        /// 场景点评
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public Paging<CommentData> CommentSysList(Querying<CommentDataInput> query)
        {
            var result = new Result<Paging<CommentData>>();
            Task.Current.Run(() =>
            {
                result = WebClient<Result<Paging<CommentData>>>.RestPost("comment/portrait/page/system",
                     request: query, token: AppSession.Account.Token);

            }).AsyncWait(s =>
            {
                result.Message = s;
            });
            return result.Data;
        }

        /// <summary>
        /// 场景点评
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public CommentPaging<CommentData> CommentSearch(Querying<CommentDataInput> query)
        {
            var result = new Result<CommentPaging<CommentData>>();
            Task.Current.Run(() =>
            {
                result = WebClient<Result<CommentPaging<CommentData>>>.RestPost("comment/portrait/search",
                     request: query, token: AppSession.Account.Token);

            }).AsyncWait(s =>
            {
                result.Message = s;
            });
            return result.Data;
        }

        /// <summary>
        /// 审核
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public bool CommentAudit(AuditInput input)
        {
            var result = new Result<string>();
            Task.Current.Run(() =>
            {
                result = WebClient<Result<string>>.RestPost("comment/portrait/audit",
                     request: input, token: AppSession.Account.Token);

            }).AsyncWait(s =>
            {
                result.Message = s;
            });
            return result.Data == "true";
        }

        /// <summary>
        /// 取消审核
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public bool CommentAuditCancel(AuditInput input)
        {
            var result = new Result<string>();
            Task.Current.Run(() =>
            {
                result = WebClient<Result<string>>.RestPost("comment/portrait/audit/cancel",
                     request: input, token: AppSession.Account.Token);

            }).AsyncWait(s =>
            {
                result.Message = s;
            });
            return result.Data == "true";
        }

        /// <summary>
        /// 审核删除
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public bool CommentAuditDelete(AuditInput input)
        {
            var result = new Result<string>();
            Task.Current.Run(() =>
            {
                result = WebClient<Result<string>>.RestPost("comment/portrait/audit/delete",
                     request: input, token: AppSession.Account.Token);

            }).AsyncWait(s =>
            {
                result.Message = s;
            });
            return result.Data == "true";
        }

        /// <summary>
        /// 图纸删除
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public bool CommentDelete(AuditInput input)
        {
            var result = new Result<string>();
            Task.Current.Run(() =>
            {
                result = WebClient<Result<string>>.RestPost("comment/portrait/delete",
                     request: input, token: AppSession.Account.Token);

            }).AsyncWait(s =>
            {
                result.Message = s;
            });
            return result.Data == "true";
        }
    }
}
