using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace SELLAFEN.OptionRiskManager
{
    /// <summary>Market types (OptionClassInfo.MarketType) of the option and underlying codes, as IUVMarketHelper's market list names them.</summary>
    public static class EXD_EXCHANGETYPE
    {
        public const string SSE50ETF = "UZ";
        public const string SSE300ETF = "UF";
        public const string CODE_MARKET_CFFE = "ZJ";
        public const string CODE_MARKET_CZCE = "CF";
        public const string CODE_MARKET_DCE = "EF";
        public const string CODE_MARKET_SHFE = "IF";
    }

    /// <summary>Market types of an option class and of its hedging code.</summary>
    public static class MarketTypeKeys
    {
        public const string OPTION = EXD_EXCHANGETYPE.SSE50ETF;
        public const string OPTION_NEW = EXD_EXCHANGETYPE.SSE300ETF;
        public const string STOCK_FUTURE = EXD_EXCHANGETYPE.CODE_MARKET_CFFE;
    }

    /// <summary>Underlying market kinds whose hedge view shows only the buy side.</summary>
    public static class ORMarketType
    {
        public const string HS = EXD_EXCHANGETYPE.CODE_MARKET_CFFE;
        public const string COMMODITY = EXD_EXCHANGETYPE.CODE_MARKET_CZCE;
    }

    /// <summary>Underlying market types of the rolled contracts (OROptionExtendibleItem.DoEntrust).</summary>
    public static class ORExtendibleMarketTypes
    {
        public const string 玉米_ = "玉米";
        public const string 天然橡胶_ = "天然橡胶";
        public const string 螺纹钢_ = "螺纹钢";
        public const string 豆油_ = "豆油";
        public const string 白糖_ = "白糖";
        public const string 甲醇_ = "甲醇";
    }

    /// <summary>Starting text of a roll's operator column.</summary>
    public static class 开仓常量
    {
        public const string 字母 = "开仓";
    }

    /// <summary>Event numbers of an option class's queue.</summary>
    public static class EVENT_DICT
    {
        public const int ON_NEW_SNAPSHOT = 1;
        public const int ON_OPTION_HOLDS_UPDATE = 2;
        public const int ON_CLASS_UPDATE = 3;
        public const int ON_SUBJECT_HOLDS_UPDATE = 4;
        public const int ON_HEDGING_CODE_UPDATE = 5;
    }

    /// <summary>Event numbers of the class monitor's queue.</summary>
    public enum OptionClassMonitorEvent
    {
        EVENT_OPTIONREDRAW = 1,
    }

    public static class OptionConst
    {
        public const string PRESSURE_TEST_SETTING_PARAM_FILE = "ORPressureTestSetting.json";

        /// <summary>Month of the entry that sums all months (its prices are not rounded per contract).</summary>
        public const string TOTAL_MONTH = "合计";
    }

    public static class SubjectCode
    {
        /// <summary>The stock-index futures underlying, whose prices are not rounded to the option tick.</summary>
        public const string GZ_IF = "IF";
    }

    public static class PathConstants
    {
        /// <summary>Folder of the user's option class list (UserOptionClass.json).</summary>
        public static string GWFileDirectory => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config");
    }

    /// <summary>
    /// Threshold settings of one option class (the days-to-expiry warning): LoadMonitorSet takes the class,
    /// UpdateMonitorWarning puts the setting on the class and its months and recounts their trading days.
    /// </summary>
    public class OptionBreadSettingViewControl : Editor
    {
        private OROptionClass optionClass;

        public int? ExpireDaySet
        {
            get { return GetValue(() => ExpireDaySet); }
            set { SetValue(() => ExpireDaySet, value); }
        }

        public void LoadMonitorSet(OROptionClass e)
        {
            optionClass = e;
            if (ExpireDaySet == null && e.ExpireTradeDaysSet != null && e.ExpireTradeDaysSet.NeedWarning)
            {
                ExpireDaySet = e.ExpireTradeDaysSet.Value;
            }
        }

        public void UpdateMonitorWarning()
        {
            if (optionClass == null)
                return;
            optionClass.ExpireTradeDaysSet = CreateExpireDaysParam();
            foreach (OROptionExpiration item in optionClass.OptionExpirations)
            {
                item.ExpireTradeDaysSet = CreateExpireDaysParam();
                item.UpdateTradeDays();
            }
        }

        protected override void OnOK()
        {
            base.OnOK();
            if (DialogResult == true)
                UpdateMonitorWarning();
        }

        private ORRiskMonitorParamBase<int> CreateExpireDaysParam()
        {
            return new ORRiskMonitorParamBase<int>
            {
                Value = ExpireDaySet,
                NeedWarning = ExpireDaySet.HasValue,
                EqualValue = 0,
                CompareType = SELLAFENCompareEnum.Less
            };
        }
    }

    public static class ORExtensions
    {
        public static string GetDescription(this Enum value)
        {
            return SELLAFEN.Common.EnumHelper.GetDescription(value);
        }
    }
}
