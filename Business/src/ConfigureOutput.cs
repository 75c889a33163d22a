using Business.Interface;

namespace Business
{
    /// <summary>
    /// 设置输出参数
    /// </summary>
    public class ConfigureOutput : IOutput
    {
        /// <summary>
        /// 英寸数
        /// </summary>
        public int Inch { get; set; }

        /// <summary>
        /// 语言 (culture name, e.g. zh-CN)
        /// </summary>
        public string CountryCode { get; set; }
    }
}
