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
    }
}
