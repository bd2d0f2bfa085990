// Stand-in for the IUV quote platform: not served by any package registry.
namespace IUV.Common.Models
{
    /// <summary>
    /// K-line period. Callers written against different platform versions spell a period several ways;
    /// every spelling of one period has the same value. Minute periods equal their minute count and
    /// Day/Week/Month/Year are 10000–10003, the values of the program's own Prironor.DataModel.KLines.KLinePeriod.
    /// Min1 and Month are the day's: 033 asks Min1 and 041 Month (their only callers) for the daily
    /// history they annualize by trading days.
    /// </summary>
    public enum KLinePeriod
    {
        SECOND10 = -10,

        Minute = 1,
        MinuteK = 1,
        min1 = 1,
        Minute1 = 1,
        Minute_1 = 1,
        MINUTE1 = 1,
        min3 = 3,
        MINUTE5 = 5,
        min5 = 5,
        min10 = 10,
        MINUTE15 = 15,
        min15 = 15,
        MINUTE30 = 30,
        min30 = 30,
        MINUTE60 = 60,
        min60 = 60,
        min120 = 120,
        min240 = 240,

        DAY = 10000,
        Day = 10000,
        day = 10000,
        Daily = 10000,
        DayK = 10000,
        Day_1 = 10000,
        KLDaily = 10000,
        KL_DAY = 10000,
        KLINE_DAY = 10000,
        KLINE_PERIOD_1DAY = 10000,
        Min1 = 10000,
        Month = 10000,

        WEEK = 10001,
        week = 10001,
        MONTH = 10002,
        month = 10002,
        YEAR = 10003,
        year = 10003,
        HalfYearly = 10004,
    }

    /// <summary>
    /// Price adjustment of K-lines: none, forward (前复权) or backward (后复权); values as the program's
    /// own Prironor.DataModel.KLines.KLineMode.
    /// </summary>
    public enum RightRecoveryMode
    {
        不复权 = 0,
        None = 0,
        No = 0,
        NoAdjust = 0,
        NoRecovery = 0,
        NonRight = 0,
        NorecoveR = 0,
        KLINE_RIGHT_RECOVERY_NONE = 0,
        Sha = 0,

        前复权 = 1,
        BeforeRight = 1,
        Forward = 1,
        FORWARD = 1,
        ForwardAdjust = 1,
        Front = 1,
        HuiFuQian = 1,

        后复权 = 2,
        AfterRight = 2,
        After = 2,
        BackwardAdjust = 2,
        RECOVERY_AFTER = 2,

        /// <summary>Forward adjustment applied to volumes as well as prices.</summary>
        ForwardWithVolume = 3,
        /// <summary>Adjustment to a given date.</summary>
        ByDate = 4,
    }

    /// <summary>
    /// Which way from the anchor date/time a K-line or tick search runs. Earlier data: Forward (向前),
    /// Prev, Previous, Down; later data: Backward. Values as the program's own KLineDirection.
    /// </summary>
    public enum SearchDirection
    {
        Forward = 1,
        Prev = 1,
        Previous = 1,
        Down = 1,
        Backward = 2,
    }

    /// <summary>
    /// Whether a subscription is made or cancelled. Callers name the kind of data they want (quote,
    /// price, detail, K-line ...); every source serves a subscription with its quote pushes, so all
    /// those names share the value of Quote, and the two names of a cancel share CancelQuote's.
    /// </summary>
    public enum SubscribeType
    {
        Quote = 0,
        ORDINARY = 0,
        Common = 0,
        Base = 0,
        Price = 0,
        Public = 0,
        Subscribe = 0,
        ByProdCode = 0,
        WinForm = 0,
        Detail = 0,
        MORE = 0,
        KLINE = 0,
        MARKET = 0,
        CancelQuote = 1,
        Unsubscribe = 1,
    }

    /// <summary>State of the session with the quote server.</summary>
    public enum SessionStatus
    {
        Uninitialized = 0,
        Started = 1,
        Connected = 2,
        /// <summary>Logged in and ready for requests.</summary>
        Authenticate = 3,
        Success = 3,
        SessionReady = 3,
        OnLine = 3,
        SessionLogouting = 4,
        SessionLogouted = 5,
        SessionForceLogout = 6,
    }

    /// <summary>Trading state of a product.</summary>
    public enum TradeStatus
    {
        NoTrading = 0,
        NoTrade = 0,
        Run = 1,
        连续竞价 = 1,
        Wait = 2,
        Pause = 3,
        Break = 3,
        Halt = 4,
        PreHalt = 5,
        Stop = 6,
        Suspension = 6,
        Closed = 7,
        ClosingTrade = 8,
        SellingCall = 9,
        开盘集合竞价 = 9,
        ApplyNewStock = 10,
        ReFund = 11,
        RestSell = 12,
    }

    /// <summary>How a code relates to its product: the code itself, the main contract, or not known.</summary>
    public enum RelateType
    {
        Unknown = 0,
        Normal = 1,
        Main = 2,
    }

    /// <summary>Selection marker for sorted group queries.</summary>
    public enum SpecialMarker
    {
        HOT = 1,
        IsDominant = 1,
        OptionMajor = 2,
        HasSharePerHand = 3,
        CTPOIOutQuoteSample = 4,
    }

    /// <summary>Sort order of sorted group queries.</summary>
    public enum SortType
    {
        Asc = 0,
        Descending = 1,
        DESC = 1,
        VolumeDesc = 2,
        By24Chg = 3,
    }

    /// <summary>Kind of value a product-list query asks the products to carry.</summary>
    public enum RFVValue
    {
        NotT = 0,
        RealTime = 1,
        Closed = 2,
        Price = 3,
        NotHasValue = 4,
        Volatility = 5,
    }
}
