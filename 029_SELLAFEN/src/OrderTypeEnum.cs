/*
 * Which legs to trade: both, spot only or futures only.
 */
namespace SELLAFEN
{
    public enum OrderTypeEnum
    {
        TwoSide,
        SpotSide,
        FutureSide
    }
}
