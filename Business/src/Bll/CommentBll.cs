/*
 * Wraps the comment endpoints (three submit calls, two searches, audit, audit cancel, audit delete
 * and delete) as blocking calls. Each method starts with an empty Result and replaces it inside
 * Task.Current.Run with the response of one Apis endpoint. Any message from AsyncWait is routed
 * into result.Message. The method then reads result.Data right after AsyncWait, so every method
 * relies on AsyncWait having finished the lambda. Apart from the shared singleton, the methods
 * keep no state between calls.
 */
using Business.Entity.Comment;
using Business.Entity.Comment.input;
using Business.Entity.Comment.output;
using Business.Entity.VehiclePicture;
using Common;
using Common.Model;
using Common.Http;

namespace Business.Bll
{
    /// <summary>
    /// 场景点评
    /// </summary>
    public class CommentBll
    {

        /// <summary>
        /// The instance is created once, when the class is first used. The class has no instance
        /// fields, so callers that share it carry no per-call state between them.
        /// </summary>
        private static readonly CommentBll cache = new CommentBll();

        public static CommentBll Instance => cache;

        /// <summary>
        /// 场景点评
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public string CommentPrintSubmit(CommentPrintInput input)
        {
            // Starts as an empty Result so the AsyncWait callback has an object to write Message
            // into, even if the request lambda never assigns a new one.
            var result = new Result<string>();
            Task.Current.Run(() =>
            {
                result = Apis.comment_print
                     .Post<string>(input);

            }).AsyncWait(s =>
            {
                result.Message = s;
            });
            // A null Result and a missing Data both become the literal string "false". Callers
            // must compare against that text rather than check for null, and a server reply of
            // "false" looks the same as a failed request.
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
                // Same flow as CommentPrintSubmit: the same CommentPrintInput goes to a different
                // endpoint, and the "false" fallback below applies the same way.
                result = Apis.comment_subfile
                     .Post<string>(input);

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
                // Third submit variant with the same input type and the same "false" fallback,
                // sent to yet another endpoint.
                result = Apis.comment_subucarfile
                     .Post<string>(input);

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
                // Returns result.Data with no fallback, so callers get null when the response
                // carries no page.
                result = Apis.comment_searchsysfile
                     .Post<Paging<CommentData>>(query);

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
                // Unlike CommentSysList, this deserializes into CommentPaging rather than Paging.
                // The two searches take the same query type but their results are not
                // interchangeable.
                result = Apis.comment_search
                     .Post<CommentPaging<CommentData>>(query);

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
                result = Apis.comment_audit
                     .Post<string>(input);

            }).AsyncWait(s =>
            {
                result.Message = s;
            });
            // Success is an exact, case-sensitive match on the string "true". Null Data, "True" or
            // any other text all count as failure.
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
                // Uses the same exact "true" match as CommentAudit, against the audit-cancel
                // endpoint.
                result = Apis.comment_auditcancel
                     .Post<string>(input);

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
                // Uses the same exact "true" match as CommentAudit, against the audit-delete
                // endpoint.
                result = Apis.comment_auditdelete
                     .Post<string>(input);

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
                // Uses the same exact "true" match as CommentAudit, against the delete endpoint.
                result = Apis.comment_delete
                     .Post<string>(input);

            }).AsyncWait(s =>
            {
                result.Message = s;
            });
            return result.Data == "true";
        }
    }
}
