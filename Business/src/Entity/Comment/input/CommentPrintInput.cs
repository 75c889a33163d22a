/*
 * Holds one comment or rating entry: its title, body, grade and the earlier score. It also holds
 * the ids of the file, mode, vehicle and print target it belongs to.
 */
using Business.Interface;

namespace Business.Entity.Comment.input;

/// <summary>
/// grade is a whole number and rate is a double, so a fractional earlier score such as 4.5 is kept
/// without rounding.
/// </summary>
public class CommentPrintInput : IInput
{
    /// <summary>
    /// 打印机标题
    /// </summary>
    public string title { get; set; }

    /// <summary>
    /// 打印机内容
    /// </summary>
    public string content { get; set; }

    /// <summary>
    /// 等级
    /// </summary>
    public int grade { get; set; }

    /// <summary>
    /// 原有评分
    /// </summary>
    public double rate { get; set; }

    /// <summary>
    /// 打印机状态
    /// </summary>
    public string printid { get; set; }

    /// <summary>
    /// 文件id
    /// </summary>
    public string fileid { get; set; }

    /// <summary>
    /// 所属模式
    /// </summary>
    public string modeId { get; set; }

    /// <summary>
    /// 打印机必要信息
    /// </summary>
    public string evvenorId { get; set; }

    /// <summary>
    /// 0 评论 1 评价
    /// </summary>
    public int Type { get; set; }
}
