namespace Prironor.DataModel.Common
{
    /// <summary>
    /// BusiUnknow is 0, the value of a field that was never set.
    /// </summary>
    public enum BusiType
    {
        BusiUnknow = 0,
        BusiPBox = 1,
        BusiSecu = 2,
        BusiFutu = 3,
        BusiSopt = 4,
        BusiFopt = 5,
        BusiVelmeNia = 6,
        BusiGold = 7,
        BusiCustom = 8,
    }
}
