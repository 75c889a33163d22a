/*
 * How a verification code is sent (CaptchaInput.Category) and what it is used for
 * (CaptchaVerifyInput.Type).
 */
namespace Business.Entity
{
    public enum EnumCaptchaCategory
    {
        Mobile = 0,
        Email = 1
    }

    public enum EnumCaptchaType
    {
        Regist = 0,
        FindPassword = 1
    }
}
