/*
 * Carries the merchant ID, member code and area for a print check as an IInput request object; the
 * three public auto-properties are what callers set and read.
 */
using Business.Interface;


namespace Business.Entity
{
    /// <summary>
    /// Area is a decimal, so fractional values keep their exact base-10 digits, with no binary
    /// rounding.
    /// </summary>
    public class printcheckInput : IInput
    {
        #region 私有变量

        private string _accountid;
        private string _customerid;
        private decimal _area;
        #endregion
        #region 公共变量

        /// <summary>
        /// 商户ID
        /// </summary>
        public string accountId { get; set; }
        /// <summary>
        /// 会员CODE
        /// </summary>
        public string customerId { get; set; }
        /// <summary>
        /// 面积
        /// </summary>
        public decimal area { get; set; }
        #endregion
        #region 序列化与反序列化

        #endregion
        #region 序列化

        #endregion
        #region 构造函数

        #endregion

    }
}
