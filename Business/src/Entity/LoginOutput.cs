/*
 * Holds what a login returns: user ID, name, access token, refresh token, merchant Guid, a source
 * number and an experience flag, with the user record, the designer rights and the tenant texts.
 */
using System;
using Business.Interface;
using Business.Entity.Login;


namespace Business.Entity
{
    /// <summary>
    /// Unlike the input types, it does not implement IInput.
    /// </summary>
    public class LoginOutput
    {
        #region 私有变量

        private string userid;
        private string _usreName;
        private string _token;
        private Guid _merchant;
        private string _refToken;
        private int _source;
        private bool _IsExperience;
        #endregion
        #region 公共变量
        /// <summary>
        /// 用户ID
        /// </summary>
        public string UserId { get; set; }
        /// <summary>
        /// If a deserialized payload lacks these keys, the defaults stay: null strings, Guid.Empty
        /// for MerchantId, 0 for source and false for IsExperience.
        /// </summary>
        public string usreName { get; set; }
        public string Token { get; set; }
        public Guid MerchantId { get; set; }
        public string RefToken { get; set; }
        public int source { get; set; }
        public bool IsExperience { get; set; }
        public UserData user { get; set; }
        public LoginListOutput Listoutput { get; set; }
        public LoginClientInfo ClientInfo { get; set; }
        #endregion
        #region 序列化与反序列化

        #endregion
        #region 序列化

        #endregion
        #region 构造函数

        #endregion

    }
}
