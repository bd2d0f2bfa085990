using System.Collections.Generic;
using System.ComponentModel;

namespace SELLAFEN.OptionCombTrade
{
    /// <summary>Market types (OptionClassInfo.MarketType) of the option and underlying codes.</summary>
    public static class MarketTypes
    {
        public const string StockOption = "UZ";
        public const string StockIndexOption = "ZJ";
        public const string ETFOption = "UF";
    }

    /// <summary>Market types per exchange, as IUVMarketHelper's market list names them.</summary>
    public static class MarketTypeDef
    {
        public const string SSE = "UZ";
        public const string SZSE = "UF";
        public const string CFFEX = "ZJ";
        public const string CZCE = "CF";
        public const string DCE = "EF";
        public const string SHFE = "IF";
    }

    /// <summary>Exchanges; the description is the market type (IUV.MessageDclType.EXCHANGETYPE20.GetEnumDescription).</summary>
    public enum QCExchangeType
    {
        [Description(MarketTypeDef.SSE)]
        SSE,
        [Description(MarketTypeDef.SZSE)]
        SZSE,
        [Description(MarketTypeDef.CFFEX)]
        CFFEX,
        [Description(MarketTypeDef.CZCE)]
        CZCE,
        [Description(MarketTypeDef.DCE)]
        DCE,
        [Description(MarketTypeDef.SHFE)]
        SHFE,
    }

    /// <summary>Market types of commodity and financial option underlyings.</summary>
    public static class HqUcfMarketType
    {
        public const string 大宗商品期权 = MarketTypeDef.CZCE;
        public const string 金融期权 = MarketTypeDef.CFFEX;
    }

    /// <summary>Market types of stock and futures hedging codes.</summary>
    public static class OptionCombConstant
    {
        public const string MARKETTYPE_STK = MarketTypeDef.SSE;
        public const string MARKETTYPE_FUT = MarketTypeDef.CFFEX;
    }

    public static class Constants
    {
        /// <summary>Code of the stock-index futures underlying that is hedged like a futures code.</summary>
        public const string STOCK_QH_MARKET_CODE = "IF";
    }

    /// <summary>What OTOptionCode.ResetHoldEntrust clears: 1 positions, 2 pending orders (0 both).</summary>
    public static class OptionRefreshType
    {
        public const int Hold = 1;
        public const int Entrust = 2;
    }

    /// <summary>Event numbers of the option manager's queues.</summary>
    public enum OptionGroupEventType
    {
        OEvent_ModifyOptionClass_1 = 1,
        OEvent_UpdateAbitrageHold_2 = 2,
    }

    /// <summary>Event numbers of the auto-trade queue.</summary>
    public enum OQEvent
    {
        OE_Timer = 1,
        OE_Idle = 2,
        OE_CheckAutoTrade = 3,
        OE_AutoWithDraw = 4,
    }

    /// <summary>Event numbers of the group hedging queue (1 start and 3 price check are used as numbers there).</summary>
    public enum OEventType
    {
        GroupHedgingTrigger = 2,
    }

    /// <summary>Event numbers of the T-quote monitor's queue.</summary>
    public enum OTGroupMonitorEvents
    {
        SummaryCodeUpdate = 1,
    }

    public static class CommonConst
    {
        public const string GROUP_NAME_MY = "我的组合";
        public const string GROUP_NAME_OTHERS = "其他组合";
        public const string HEDGING_BY_CURRENT_MONTH = "当月合约对冲";
    }

    public static class OTConstant
    {
        /// <summary>Date part of the auto-trade order number (number * 1000 + order id must fit an int).</summary>
        public const string FORMAT_DATE = "yyMMdd";
    }

    /// <summary>Files under the account's root path holding the module's settings.</summary>
    public static class GroupFilePath
    {
        public const string CommonParamFileName = "OTCommonParam.json";
        public const string SubjectParamFileName = "OTSubjectParam.json";
        public const string OptionTradeParamFileName = "OTOptionTradeParam.json";
        public const string OptionGroupParamFileName = "OTOptionGroupParam.json";
        public const string GroupTradeParamFileName = "OTGroupTradeParam.json";
        public const string GroupHedgingTradeParamFileName = "OTGroupHedgingTradeParam.json";
    }

    public static class SettingFileNames
    {
        public const string CommonParamSetting = GroupFilePath.CommonParamFileName;
    }

    public static class OTGroupConstant
    {
        /// <summary>Folder of the group hedging settings.</summary>
        public const string HEDINGFILE = "GroupHedging";
    }

    /// <summary>Texts shown while the screen loads (busy text) and in its log.</summary>
    public static class OptionCombTradeResources
    {
        public const string GroupOptionTrade_Initializing = "正在初始化";
        public const string GroupOptionTrade_GetContractInfo = "正在获取合约信息";
        public const string GroupOptionTrade_GetOptionInfo = "正在获取期权信息";
        public const string GroupOptionTrade_GetOptionInfoFailed = "获取期权信息失败";
        public const string GroupOptionTrade_OptionInfoClear = "期权信息已清空";
        public const string GroupOptionTrade_ReadingOptionCodeFailed = "读取期权代码失败";
        public const string GroupOptionTrade_UpdateFundFunction = "正在更新资金功能";
        public const string GroupOptionTrade_UpdateFundInfo = "正在更新资金信息";
        public const string GroupOptionTrade_UpdateFutureControl = "正在更新期货控件";
        public const string GroupOptionTrade_UpdateGroupStrategy = "正在更新组合策略";
        public const string GroupOptionTrade_UpdateGroupTrade = "正在更新组合交易";
        public const string GroupOptionTrade_UpdateHoldFunction = "正在更新持仓功能";
        public const string GroupOptionTrade_UpdateHoldInfo = "正在更新持仓信息";
        public const string GroupOptionTrade_UpdateOptionControl = "正在更新期权控件";
        public const string GroupOptionTrade_UpdateOptionFunction = "正在更新期权功能";
        public const string GroupOptionTrade_UpdateOptionGroupControl = "正在更新期权组合控件";
        public const string GroupOptionTrade_UpdateOptionGroupTradeControl = "正在更新期权组合交易控件";
        public const string GroupOptionTrade_UpdateOptionHedgeControl = "正在更新期权对冲控件";
        public const string GroupOptionTrade_UpdateOptionPriceSpreadGraph = "正在更新期权价差图";
        public const string GroupOptionTrade_UpdateOptionTradeControl = "正在更新期权交易控件";
        public const string GroupOptionTrade_UpdateOptionTradeFunction = "正在更新期权交易功能";
        public const string GroupOptionTrade_UpdateOrderFunction = "正在更新委托功能";
        public const string GroupOptionTrade_UpdateOrderInfo = "正在更新委托信息";
        public const string GroupOptionTrade_UpdateSubjectControl = "正在更新标的控件";
        public const string GroupOptionTrade_UpdateSubjectFunction = "正在更新标的功能";
    }

    /// <summary>Named texts of the group screens.</summary>
    public static class ResourcesTool
    {
        private static readonly Dictionary<string, string> Texts = new Dictionary<string, string>
        {
            { "Strat_allGreek", "全部希腊字母" },
            { "Str_disalbeHedging", "未对冲" },
        };

        public static string GetResourcesString(string key)
        {
            return Texts.TryGetValue(key, out var text) ? text : key;
        }
    }
}

namespace SELLAFEN.OptionCombTrade
{
    using System;

    public static class OptionCombTradeExtensions
    {
        public static double ToDouble(this decimal value)
        {
            return (double)value;
        }

        public static string GetDescription(this Enum value)
        {
            return SELLAFEN.Common.EnumHelper.GetDescription(value);
        }
    }
}
