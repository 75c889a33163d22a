/*
 * What every server reply envelope offers to code that does not know its payload type: whether the
 * call succeeded and the server's message (Apis.CheckSuccess / CheckSuccessAndShow read these).
 */
namespace Common.Model
{
    public interface IResult
    {
        bool Success { get; }

        string Message { get; set; }
    }
}
