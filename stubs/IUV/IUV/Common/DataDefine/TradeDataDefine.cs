// Stand-in for the IUV quote platform: not served by any package registry.
namespace IUV.Common.DataDefine
{
    /// <summary>Trade data definitions.</summary>
    public static class TradeDataDefine
    {
    }
}
