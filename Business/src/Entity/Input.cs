/*
 * Defines two request objects, both implementing IInput: one asks for a verification code to be
 * sent by a chosen method to an address or phone number, the other carries a scene type, key and
 * code to be checked.
 */
using Business.Interface;

namespace Business.Entity
{
    #region CaptchaInput
    /// <summary>
    /// 获取验证码.
    /// </summary>
    public class CaptchaInput : IInput
    {
        #region Attribute
        /// <summary>
        /// An enum field, so it holds the member whose value is zero until assigned.
        /// </summary>
        private EnumCaptchaCategory category;
        private string to;
        #endregion
        #region Property
        /// <summary>
        /// 方式.
        /// </summary>
        public EnumCaptchaCategory Category { get => category; set => category = value; }
        /// <summary>
        /// 接收验证码(邮箱地址，手机号码...).
        /// </summary>
        public string To { get => to; set => to = value; }
        #endregion
    }
    #endregion

    #region CaptchaVerifyInput
    /// <summary>
    /// 验证验证码.
    /// </summary>
    public class CaptchaVerifyInput : IInput
    {
        #region Attribute
        private EnumCaptchaType type;
        /// <summary>
        /// Null until assigned; passed through without checks.
        /// </summary>
        private string key;
        private string code;
        #endregion
        #region Property
        /// <summary>
        /// 验证码使用的场景.
        /// </summary>
        public EnumCaptchaType Type { get => type; set => type = value; }
        /// <summary>
        /// 提交验证获取更多参数.
        /// </summary>
        public string Key { get => key; set => key = value; }
        /// <summary>
        /// 验证码(对比码).
        /// </summary>
        public string Code { get => code; set => code = value; }
        #endregion
    }
    #endregion
}
