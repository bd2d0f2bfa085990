namespace SELLAFEN.OptionVolatilitySmile
{
    /// <summary>
    /// 曲面颜色编码方式
    /// </summary>
    public enum ColorCoding
    {
        /// <summary>
        /// Explicit zero makes lighting-based colouring the default for uninitialised fields.
        /// </summary>
        ByLights = 0,
        /// <summary>
        /// 按 梯度Y
        /// </summary>
        ByGradientY = 1,
    }
}
