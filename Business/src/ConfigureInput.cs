using Business.Interface;

namespace Business
{
    /// <summary>
    /// 设置输入参数 (BasicApis.ConfigureSave; the counterpart of ConfigureOutput)
    /// </summary>
    public class ConfigureInput : IInput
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
