/*
 * Carries a merchant login as an IInput request. Callers set the user name and password along with
 * the channel values OS and Device and a CustomerId. Each value is a plain auto-property with no
 * checks, so any field left unset stays null.
 */
using Business.Interface;


namespace Business.Entity
{
    /// <summary>
    /// 商户登录接口
    /// </summary>
    public class LoginInput : IInput
    {

        #region 私有变量

        private string _userName;
        private string _password;
        private string customerid;
        private string _os;
        private string _device;
        #endregion
        #region 公共变量

        /// <summary>
        /// 用户名
        /// </summary>
        public string UserName { get; set; }
        /// <summary>
        /// 密码
        /// </summary>
        public string Password { get; set; }
        /// <summary>
        /// 商户id
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// 移动端(渠道)参数os
        /// </summary>
        public string OS { get; set; }
        /// <summary>
        /// 移动端(渠道)参数device
        /// </summary>
        public string Device { get; set; }
        #endregion
        #region 序列化与反序列化

        #endregion
        #region 序列化

        #endregion
        #region 构造函数

        #endregion

    }
}
