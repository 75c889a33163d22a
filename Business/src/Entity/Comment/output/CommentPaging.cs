using Common.Model;

namespace Business.Entity.Comment.output
{
    /// <summary>
    /// 应答-带点赞
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class CommentPaging<T> : Paging<T>
    {
        /// <summary>
        /// 评论数量
        /// </summary>
        public int AllCount { get; set; }

        /// <summary>
        /// 点赞数量
        /// </summary>
        public int goods { get; set; }

        /// <summary>
        /// 点踩
        /// </summary>
        public int BadCount { get; set; }
    }
}
