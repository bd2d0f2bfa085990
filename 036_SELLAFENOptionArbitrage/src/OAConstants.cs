using System;
using System.IO;

namespace SELLAFEN.OptionArbitrage
{
    /// <summary>Event numbers of an option class's queue (OAOptionManager queues 2 for a holding and 3 for a pending amount).</summary>
    public enum OEvent
    {
        SnapshotUpdates = 1,
        UpdateHoldAmount = 2,
        UpdateHangAmount = 3,
        CalcProfitLoss = 4,
        OptionProfitLossChanged = 5,
        OptionHangAmountChanged = 6,
    }

    /// <summary>Moneyness of an option (OAOptionCode.OptionProperty; 1 marks an option that cannot be traded).</summary>
    public enum OptionProperty
    {
        ATM = 2,
        InTheMoney = 3,
        OutOfTheMoney = 4,
    }

    public static class EntrustKind
    {
        /// <summary>Market types of group legs, as IUVMarketHelper's market list names them.</summary>
        public static class MarketType
        {
            public const string MSHE = "UZ";
            public const string MSZE = "UF";
            public const string MCCFEX = "ZJ";
            public const string MCZCE = "CF";
            public const string MCDCE = "EF";
            public const string MCSHFE = "IF";
        }
    }

    /// <summary>Market types of the commodity option classes whose quotes are subscribed separately.</summary>
    public static class ExchangeType
    {
        public const string SHFE = EntrustKind.MarketType.MCSHFE;
        public const string DCE = EntrustKind.MarketType.MCDCE;
    }

    public static class Constant
    {
        /// <summary>Model name the data center records with this module's orders.</summary>
        public const string MODEL_ID = "期权套利";
    }

    public static class PathHelper
    {
        /// <summary>Folder of the module's configuration files.</summary>
        public static string ConfigDir => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config");
    }

    /// <summary>
    /// The first commit's language table (keys such as "K01617") is hidden and not in the tree; it is left
    /// unreadable and not decoded: a lookup yields only the key.
    /// </summary>
    public static class OALanguages
    {
        public static string GetLanguageDesc(string key)
        {
            return "#" + key;
        }
    }
}

namespace SELLAFEN.OptionArbitrage.Lang
{
    public static class LanguageResource
    {
        public const string Saved_successfully = "保存成功";
    }
}
