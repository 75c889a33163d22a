/*
 * Carries one comment request on a piece of content. Only commentId is marked nullable, so a
 * request may leave the comment set unnamed while the other ids are filled in.
 */
using Business.Interface;

namespace Business.Entity.Comment.input;

public class CommentDataInput : IInput
{
    /// <summary>
    /// 评论类别 1:商城活动评论
    /// </summary>
    public int kind { get; set; }

    /// <summary>
    /// 文件编号
    /// </summary>
    public string fileId { get; set; }

    /// <summary>
    /// 车机号
    /// </summary>
    public string ucarid { get; set; }

    /// <summary>
    /// 评论集id
    /// </summary>
    public string? commentId { get; set; }

    /// <summary>
    /// 模式
    /// </summary>
    public string modeId { get; set; }
}
