/*
 * Submits image analysis tasks and fetches their progress, results and downloads through the
 * service centre. Both submit methods first update the shared CacheContext. For a batch task they
 * mark the selected plot as a batch and record the plot list under the group id. When a plot named
 * Now exists, they convert its transaction list into the input's LocalParameter. LocalSubmit uses
 * the local conversion and Submit uses the image conversion; otherwise the two methods are the
 * same.
 */
using Business.Cache;

using System;
using System.Windows;
using Business.Entity;
using Common;

using Newtonsoft.Json;
using Common.UIFrame.Core;
using Common.Model;
using Business.Entity.Customer;
using Common.Cache;

namespace Business.Bll
{
    public class AlyTaskBll
    {
        public static Result<Guid> LocalSubmit(AlyTaskSubmitInput input)
        {
            //批量算图特殊处理
            CacheContext context = CacheContext.Instance;
            // A non-null TaskGroupId marks the submission as a batch.
            if (input.TaskGroupId != null)
            {
                Plot singleOrBatch = context.Plots.Find(x => x.IsNowSelect);
                singleOrBatch.IsBatch = true;
                // The id was already checked as non-null, so the ?? fallback never applies; it
                // only turns the nullable value into a Guid.
                context.PlotsGroup.Add(input.TaskGroupId ?? default(Guid), context.Plots);
            }

            // 局部分割

            if (context.Plots.Exists(y => y.Name == "Now"))
            {
                Plot plot = context.Plots.Find(x => x.Name == "Now");
                input.LocalParameter = Business.Api.AlyTaskApi.LocalConvert(input, plot.TransactionList);
            }

            return Apis.AlyTaskSubmit.Post<Guid>(input);
        }

        public static Result<string> LocalResult(AlyResultInput input)
        {
            // Only Rel from the API result is used. Its data is dropped, and the caller always
            // gets Data "None" with Rel copied across.
            Result<string> ResultList = Apis.AlyTaskLocalResult.Post<string>(input);
            if (ResultList.Rel)
            {
                return new Result<string>
                {
                    Data = "None",
                    Rel = true,
                    Msg = "返回结果."
                };
            }
            else
            {
                return new Result<string>
                {
                    Data = "None",
                    Rel = false,
                    Msg = "返回结果序列化数据错误"
                };
            }
        }
        public static Result<Guid> Submit(AlyTaskSubmitInput input)
        {
            //批量算图特殊处理
            CacheContext context = CacheContext.Instance;
            if (input.TaskGroupId != null)
            {
                Plot singleOrBatch = context.Plots.Find(x => x.IsNowSelect);
                singleOrBatch.IsBatch = true;
                context.PlotsGroup.Add(input.TaskGroupId ?? default(Guid), context.Plots);
            }

            // 局部分割

            if (context.Plots.Exists(y => y.Name == "Now"))
            {
                Plot plot = context.Plots.Find(x => x.Name == "Now");
                input.LocalParameter = Business.Api.AlyTaskApi.ImageConvert(input, plot.TransactionList);
            }

            return Apis.AlyTaskSubmit.Post<Guid>(input);
        }

        /// <summary>
        /// Progress, Result and Download take the task id returned by a submit and pass it to the
        /// matching V3 service call.
        /// </summary>
        public static Result<AlyTaskProgressOutput> Progress(Guid taskId)
        {
            return Apis.AlyTaskProgress.Post<AlyTaskProgressOutput>(new { taskId });
        }

        public static Result<AlyTaskResultOutput> Result(Guid taskId)
        {
            return Apis.AlyTaskResult.Post<AlyTaskResultOutput>(new { taskId });
        }

        public static Result<string> Download(Guid taskId)
        {
            return Apis.AlyTaskDownload.Post<string>(new { taskId });
        }
    }
}
