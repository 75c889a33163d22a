/*
 * Holds the login token and identity values of the current user. Set stores the token, then copies
 * each claim line into the public property whose name matches the claim type, using reflection.
 * One shared instance is created lazily through Instance.
 */
using Common.UIFrame.Utils;
using System;
using System.Linq;
using System.Reflection;

namespace Business
{
    /// <summary>
    /// 用户管理
    /// </summary>
    public class UserManage
    {
        /// <summary>
        /// 单例实现
        /// </summary>
        private static readonly Lazy<UserManage> _single = new Lazy<UserManage>(() => new UserManage());

        /// <summary>
        /// 构造函数
        /// </summary>
        public UserManage()
        {
        }

        /// <summary>
        /// 登录时用户信息设置
        /// </summary>
        public void Set(string token, AppClaim claim)
        {
            // The token is stored before the claims are applied, so it stays set even if a later
            // claim line throws.
            _token = token;
            SetClaim(claim);
        }

        /// <summary>
        /// 单例实例化
        /// </summary>
        public static UserManage Instance => _single.Value;

        /// <summary>
        /// 登录后的Token令牌
        /// </summary>
        private string _token;

        /// <summary>
        /// 登录后获取的用户编号
        /// </summary>
        private Guid _userId;

        /// <summary>
        /// 租户顾客编号
        /// </summary>
        private Guid _customerId;

        /// <summary>
        /// 登录后的Token令牌
        /// </summary>
        public string Token
        {
            get { return _token; }
            set { _token = value; }
        }

        /// <summary>
        /// 登录后获取的用户编号
        /// </summary>
        public Guid UserId
        {
            get { return _userId; }
            set { _userId = value; }
        }

        /// <summary>
        /// 租户顾客编号
        /// </summary>
        public Guid CustomerId
        {
            get { return _customerId; }
            set { _customerId = value; }
        }

        /// <summary>
        /// 声明赋值
        /// </summary>
        private void SetClaim(AppClaim claim)
        {
            // Only public instance properties are candidates: Token, UserId and CustomerId. A
            // claim line of type Token would therefore overwrite the token that Set just stored.
            var properies = typeof(UserManage).GetProperties(BindingFlags.Instance | BindingFlags.Public).ToList();
            foreach (var claimLine in claim.Lines)
            {
                // The name match is exact and case-sensitive. Single throws if no property
                // matches, so every claim type must name one of these properties.
                var p = properies.Single(x => x.Name == claimLine.Type);
                var type = p.PropertyType;
                var value = type == typeof(Guid) ? (object)Guid.Parse(claimLine.Value) : Convert.ChangeType(claimLine.Value, type);
                // The value goes through the property setter and lands in its backing field.
                p.SetValue(this, value, null);
            }
        }
    }
}
