namespace OptionsCommonLibs
{
    /// <summary>
    /// 开平仓类型（OptionInfoModel.PositionType 的取值）
    /// </summary>
    public static class EnumPositionType
    {
        /// <summary>
        /// 开仓
        /// </summary>
        public const int Open = 0;
    }
}
