namespace Prironor.Plugin.Trade
{
    /// <summary>Buy/sell direction of an order ('1' buy, '2' sell).</summary>
    public enum EntrustBs
    {
        Bid = '1',
        Offer = '2'
    }

    /// <summary>Open/close flag of an order ('1' open, '2' close).</summary>
    public enum EntrustKp
    {
        Open = '1',
        Close = '2'
    }

    /// <summary>Open/close choices offered by the order entry, as EntrustConverter.GetKp codes.</summary>
    public static class EKp
    {
        public const char Open = '1';
        public const char CloseToday = '2';
        public const char ForceToday_Today = '4';
        public const char ForceToday_His = '5';
        public const char AutoAll = 'A';
        public const char AutoCCloseToday = 'C';
        public const char AutoFToday = 'D';
    }

    /// <summary>Direction of a pending order row.</summary>
    public static class OrderBsType
    {
        public const char Buy = '1';
        public const char Sale = '2';
    }

    /// <summary>Direction of a loop order.</summary>
    public static class EntrustBsType
    {
        public const char Buy = '1';
        public const char Sell = '2';
    }

    /// <summary>Screens the host opens by number (OpenPlugined).</summary>
    public enum PluginId
    {
        OrderPlugin = 20010
    }

    /// <summary>Position calculation kind (Prironor.DataModel.Common.ConstDefine.CalcAutoType_*).</summary>
    public enum TraderCalcType
    {
        SINGLEKIND_ALL = '3'
    }
}
