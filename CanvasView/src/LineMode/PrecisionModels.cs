namespace CanvasView.LineMode
{
    /// <summary>
    /// 精度模式
    /// </summary>
    public enum PrecisionModels
    {
        /// <summary>
        /// 浮动型(原来的封装方式 封装成FloatObject<float>)
        /// </summary>
        Floating,
        /// <summary>
        /// 类似上面
        /// </summary>
        FloatingSingle,
        /// <summary>
        /// 整型的计算(封装成FloatObject<int>). 不支持小数点
        /// </summary>
        Fixed,



    }
}
