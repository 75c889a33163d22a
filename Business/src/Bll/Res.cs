/*
 * The reply envelope's success code (Common.Model.Result.Code): PrintBll compares a reply's Code
 * with Res.Code.
 */
namespace Business.bll
{
    public static class Res
    {
        public const string Code = "0";
    }
}
