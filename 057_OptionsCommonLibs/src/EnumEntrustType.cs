/*
 * Names four entrust kinds as an enum whose values run from zero to three.
 */
namespace OptionsCommonLibs
{
    /// <summary>
    /// 委托类型
    /// </summary>
    public enum EnumEntrustType
    {
        Opponent,
        Present,
        Register,
        Custom
    }
}
