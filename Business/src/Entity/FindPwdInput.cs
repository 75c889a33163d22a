/*
 * Holds the fields of a password-recovery request: mobile or email, the verification code sent
 * there, and the new password. Unlike the other input types here, it does not implement IInput.
 */
namespace Business.Entity
{
    /// <summary>
    /// 找回密码传递参数
    /// </summary>
    public class FindPwdInput
    {
        #region 私有变量
        private string _mobile;
        private string _email;
        private string _code;
        private string _password;
        #endregion
        #region 公共变量
        /// <summary>
        /// 手机
        /// </summary>
        public string Mobile { get; set; }
        /// <summary>
        /// 邮箱
        /// </summary>
        public string Email { get; set; }
        /// <summary>
        /// 短信或者邮箱验证码
        /// </summary>
        public string Code { get; set; }
        /// <summary>
        /// 新密码
        /// </summary>
        public string Password { get; set; }
        #endregion
    }
}
