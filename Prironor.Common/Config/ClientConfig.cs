/*
 * Defines the settings tree that XmlSerializer maps to the client configuration file. Each
 * settings group is a class whose property initialisers give the defaults, so an element missing
 * from the file leaves its default. Lists marked XmlElement appear in the XML as repeated elements
 * with no wrapper, and each row stores its values as attributes. A few groups add behaviour on top
 * of the data: SystemConfig saves through its owning ConfigManager, AccountConfig keeps remarks
 * and raises an event when one changes, and FundConfig caches the panel items it builds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Prironor.Common.Utilities;
using Prironor.DataModel.Combine;
using Prironor.DataModel.Common;

namespace Prironor.Common.Config
{
    /// <summary>
    /// The client settings of Config/ClientConfig.xml (XmlSerializer form): one element per
    /// settings group.
    /// </summary>
    [XmlRoot("ClientConfig")]
    public class ClientConfig
    {
        /// <summary>默认资金账号</summary>
        public string AccountID { get; set; }
        /// <summary>
        /// Every group is created up front, so a group missing from the file reads as its defaults
        /// rather than null.
        /// </summary>
        public SystemConfig SystemConfig { get; set; } = new SystemConfig();
        public BizConfig BizConfig { get; set; } = new BizConfig();
        public OptionIndexConfig OptionIndexConfig { get; set; } = new OptionIndexConfig();
        public StrategyConfig StrategyConfig { get; set; } = new StrategyConfig();
        public ProgramConfig ProgramConfig { get; set; } = new ProgramConfig();
        public AccountConfig AccountConfig { get; set; } = new AccountConfig();
        public FundConfig FundConfig { get; set; } = new FundConfig();
        public WithdrawTimerConfig WithdrawTimerConfig { get; set; } = new WithdrawTimerConfig();
        public WithdrawLimitConfig WithdrawLimitConfig { get; set; } = new WithdrawLimitConfig();
        public ActionOrderWarningConfig ActionOrderWarningConfig { get; set; } = new ActionOrderWarningConfig();
        public TradingTimeConfig TradingTimeConfig { get; set; } = new TradingTimeConfig();
        public SettingDataGridConfig SettingDataGridConfig { get; set; } = new SettingDataGridConfig();
        public HoldShortcutsConfig HoldShortcutsConfig { get; set; } = new HoldShortcutsConfig();
        public EntrustAmountConfig EntrustAmountConfig { get; set; } = new EntrustAmountConfig();
        /// <summary>组合下单各腿账户</summary>
        [XmlArrayItem("Leg")]
        public List<CombCodeAccountConfigInfo> CombCodeAccounts { get; set; } = new List<CombCodeAccountConfigInfo>();
    }

    /// <summary>系统设置</summary>
    public class SystemConfig
    {
        /// <summary>界面语言</summary>
        public MtLanguage Language { get; set; } = MtLanguage.CN;
        /// <summary>界面主题</summary>
        public MtTheme CurrentTheme { get; set; } = MtTheme.MassiveBlack;
        /// <summary>过滤异常行情</summary>
        public bool FilterMarketData { get; set; }
        /// <summary>异常行情容忍跳数</summary>
        public int Tolerance { get; set; } = 10;
        /// <summary>声音提示</summary>
        public bool EnableSound { get; set; } = true;
        /// <summary>时间服务器 (NTP)</summary>
        public string NtpServer { get; set; } = "127.0.0.1";

        /// <summary>
        /// Excluded from the XML and settable only inside this assembly. While it is null,
        /// SaveSystemSetting does nothing.
        /// </summary>
        [XmlIgnore]
        internal ConfigManager Owner;

        /// <summary>Writes all client settings back to the configuration file.</summary>
        public void SaveSystemSetting()
        {
            Owner?.Save();
        }
    }

    /// <summary>业务设置</summary>
    public class BizConfig
    {
        /// <summary>下单确认</summary>
        public bool NewOrderPrompt { get; set; } = true;
        /// <summary>组合下单确认</summary>
        public bool CombNewOrderPrompt { get; set; } = true;
        /// <summary>撤单确认</summary>
        public bool CancelOrderPrompt { get; set; } = true;
        /// <summary>快速平仓确认</summary>
        public bool FastClosePrompt { get; set; } = true;
        /// <summary>条件单发送确认</summary>
        public bool ConditonSendPrompt { get; set; } = true;
        /// <summary>对价改单确认</summary>
        public bool OpponentPriceOrderPrompt { get; set; } = true;
        /// <summary>立即成交风险提示</summary>
        public bool TradeAtOnceRiskPrompt { get; set; } = true;
        /// <summary>立即成交风险提示的价差跳数</summary>
        public int TradeAtOnceTick { get; set; } = 5;
        /// <summary>双击撤单</summary>
        public bool IsClickWithdraw { get; set; } = true;
        /// <summary>双击持仓平仓</summary>
        public bool IsClickHoldClose { get; set; } = true;
        /// <summary>支持快速平仓</summary>
        public bool SupportFastClose { get; set; } = true;
        /// <summary>显示消息提示</summary>
        public bool IsShowMsgVisible { get; set; } = true;
        /// <summary>委托成功后数量复位</summary>
        public bool ResetAmountAfterEntrustSucceed { get; set; }
        /// <summary>资金实时计算</summary>
        public bool FundRealTimeCalc { get; set; } = true;
        /// <summary>资金查询频率(秒)</summary>
        public int FundQueryFrequency { get; set; } = 30;
        /// <summary>交易所组合行情由腿计算</summary>
        public bool ExchCombQuoteCalc { get; set; }
        /// <summary>自动保存组合下单账户</summary>
        public bool EnableAutoSaveUserCombAccounts { get; set; }
        /// <summary>显示方案策略</summary>
        public bool DisplayProjectStrategy { get; set; }
        /// <summary>默认投保标志: '0' 投机 '1' 套保 '2' 套利</summary>
        public string DefaultHedge { get; set; } = "0";

        public char GetDefaultHedg()
        {
            // Returns the first character of DefaultHedge; for example, "1" gives '1'. A null or
            // empty value gives ConstDefine.Speculation.
            return string.IsNullOrEmpty(DefaultHedge) ? ConstDefine.Speculation : DefaultHedge[0];
        }
    }

    /// <summary>标的取值方式</summary>
    public enum TargetModel
    {
        /// <summary>当月期货</summary>
        CurrentMonth = 0,
        /// <summary>实时标的</summary>
        RealTime = 1,
        /// <summary>对应月份</summary>
        Monthly = 2,
    }

    /// <summary>波动率取值方式</summary>
    public enum VolatilityModel
    {
        /// <summary>隐含波动率</summary>
        Implied = 0,
        /// <summary>历史波动率</summary>
        DaysHistory = 1,
    }

    /// <summary>期权指标参数</summary>
    public class OptionIndexConfig
    {
        /// <summary>无风险利率</summary>
        public double RiskFreeRate { get; set; } = 0.03;
        /// <summary>股息率</summary>
        public double Dividend { get; set; }
        /// <summary>隐含波动率求解上限</summary>
        public double FloatTop { get; set; } = 3;
        /// <summary>隐含波动率求解下限</summary>
        public double FloatFloor { get; set; }
        /// <summary>
        /// The defaults are a real-time underlying and implied volatility.
        /// </summary>
        public TargetModel TargetModel { get; set; } = TargetModel.RealTime;
        public VolatilityModel VolatilityModel { get; set; } = VolatilityModel.Implied;

        /// <summary>剩余天数: calendar days from the trading day to the expiry (yyyyMMdd); never below 0.</summary>
        public int GetYTE(int tradeDate, int exeEndDate)
        {
            // A MinValue from IntToDate means the date could not be read, and the result is then
            // 0. The result is whole days, so an expiry three days after the trading day gives 3,
            // and an expiry earlier than the trading day gives 0.
            DateTime from = Extend.Util.IntToDate(tradeDate), to = Extend.Util.IntToDate(exeEndDate);
            if (from == DateTime.MinValue || to == DateTime.MinValue)
                return 0;
            return Math.Max(0, (int)(to - from).TotalDays);
        }
    }

    /// <summary>策略(组合指令)参数</summary>
    public class StrategyConfig
    {
        public bool IsImproveMarketDataEFT { get; set; }
        public bool IsImproveAggressiveLeg { get; set; }
        public bool IsImproveActionOrder { get; set; }
        /// <summary>
        /// Defaults to a batch of 1.
        /// </summary>
        public int AggressiveBatchNum { get; set; } = 1;
    }

    /// <summary>程序模式</summary>
    public class ProgramConfig
    {
        public bool IsOptionModel { get; set; } = true;
        public bool IsSecuOnlineLogin { get; set; }
    }

    /// <summary>账户备注</summary>
    public class AccountRemark
    {
        /// <summary>
        /// Each remark is one Account element with three attributes.
        /// </summary>
        [XmlAttribute] public string OperatorNo { get; set; }
        [XmlAttribute] public string FundAccount { get; set; }
        [XmlAttribute] public string Remark { get; set; }
    }

    /// <summary>账户设置: remarks shown beside the account numbers.</summary>
    public class AccountConfig
    {
        /// <summary>
        /// The remarks are written as repeated Account elements directly under AccountConfig.
        /// </summary>
        [XmlElement("Account")]
        public List<AccountRemark> Remarks { get; set; } = new List<AccountRemark>();

        /// <summary>
        /// Raised after every SetAccountRemark call, even when the remark has not changed.
        /// </summary>
        public event Action AccountRemarkChangeNofity;

        /// <summary>The remark of an account (operator + fund account); empty when none is set.</summary>
        public string GetAccountRemark(string operatorNo, string fundAccount)
        {
            // Both numbers must match exactly, and the first match wins.
            AccountRemark r = Remarks.FirstOrDefault(p => p.OperatorNo == operatorNo && p.FundAccount == fundAccount);
            return r?.Remark ?? string.Empty;
        }

        public void SetAccountRemark(string operatorNo, string fundAccount, string remark)
        {
            AccountRemark r = Remarks.FirstOrDefault(p => p.OperatorNo == operatorNo && p.FundAccount == fundAccount);
            // A remark for a new pair is added to the list, so it is saved with the configuration.
            if (r == null)
                Remarks.Add(r = new AccountRemark { OperatorNo = operatorNo, FundAccount = fundAccount });
            r.Remark = remark;
            AccountRemarkChangeNofity?.Invoke();
        }
    }

    /// <summary>A field shown in the funds panel.</summary>
    public class FundField
    {
        [XmlAttribute] public string Field { get; set; }
        [XmlAttribute] public string Name { get; set; }
        [XmlAttribute] public string EnglishName { get; set; }
        /// <summary>
        /// A field whose element has no IsCheck attribute reads as checked.
        /// </summary>
        [XmlAttribute] public bool IsCheck { get; set; } = true;
    }

    /// <summary>The funds-panel fields of one business type.</summary>
    public class FundGroup
    {
        [XmlAttribute] public BusiType BusiType { get; set; }
        [XmlElement("Fund")]
        public List<FundField> Fields { get; set; } = new List<FundField>();
    }

    /// <summary>资金栏设置</summary>
    public class FundConfig
    {
        /// <summary>
        /// Each business type's fields are stored as a repeated Group element.
        /// </summary>
        [XmlElement("Group")]
        public List<FundGroup> Groups { get; set; } = new List<FundGroup>();

        // Created on first use: the Funds items are WPF-bound objects.
        private Dictionary<BusiType, List<Funds>> panels;

        /// <summary>
        /// The funds-panel items of a business type (the same objects on every call, so the
        /// panel bound to them shows the values written later).
        /// </summary>
        public List<Funds> GetFundsParm(BusiType type)
        {
            // Locking on the Groups list serialises creating the cache and building lists, so two
            // threads cannot build two different lists for one type.
            lock (Groups)
            {
                if (panels == null)
                    panels = new Dictionary<BusiType, List<Funds>>();
                List<Funds> list;
                if (!panels.TryGetValue(type, out list))
                {
                    // The first group of the type is used. A type with no group gets an empty
                    // list, and that list is cached like any other.
                    FundGroup group = Groups.FirstOrDefault(g => g.BusiType == type);
                    // Each FundField is copied into a new Funds object, so changes to the panel
                    // items do not reach Fields. A list already cached does not pick up later
                    // changes to Groups.
                    list = group == null ? new List<Funds>() : group.Fields.Select(f => new Funds
                    {
                        Field = f.Field,
                        Name = f.Name,
                        EnglishName = f.EnglishName,
                        IsCheck = f.IsCheck,
                    }).ToList();
                    panels[type] = list;
                }
                return list;
            }
        }
    }

    /// <summary>一条定时撤单设置: at StartTime (HHmmss) the open orders matching the exchange/product/contract are cancelled.</summary>
    public class WithdrawTimerConfigInfo
    {
        [XmlAttribute] public string ExchangeType { get; set; }
        [XmlAttribute] public string HQTypeCode { get; set; }
        [XmlAttribute] public string ContractCode { get; set; }
        [XmlAttribute] public int StartTime { get; set; }

        public override string ToString()
        {
            // D6 pads the time to six digits; for example, 93000 is shown as "093000".
            return string.Format("{0} {1} {2} {3:D6}", ExchangeType, HQTypeCode, ContractCode, StartTime);
        }
    }

    public class WithdrawTimerConfig
    {
        /// <summary>
        /// The timers are stored as repeated Timer elements.
        /// </summary>
        [XmlElement("Timer")]
        public List<WithdrawTimerConfigInfo> WithdrawTimerConfigInfos { get; set; } = new List<WithdrawTimerConfigInfo>();
    }

    /// <summary>一条撤单次数上限: blank or "全部"/"All" fields match everything.</summary>
    public class WithdrawLimitConfigInfo
    {
        [XmlAttribute] public string ExchangeType { get; set; }
        [XmlAttribute] public string HQTypeCode { get; set; }
        [XmlAttribute] public string ContractCode { get; set; }
        [XmlAttribute] public int MaxCount { get; set; }

        public override string ToString()
        {
            // Used to show the rule as one line of text.
            return string.Format("{0} {1} {2} {3}", ExchangeType, HQTypeCode, ContractCode, MaxCount);
        }
    }

    public class WithdrawLimitConfig
    {
        /// <summary>
        /// The limits are stored as repeated Limit elements.
        /// </summary>
        [XmlElement("Limit")]
        public List<WithdrawLimitConfigInfo> WithdrawLimitConfigInfos { get; set; } = new List<WithdrawLimitConfigInfo>();
    }

    /// <summary>报撤单预警: warn when an instrument's cancel count reaches MaxCount.</summary>
    public class ActionOrderWarningInfo
    {
        [XmlAttribute] public string ExchangeID { get; set; }
        [XmlAttribute] public string ProductID { get; set; }
        [XmlAttribute] public string InstrumentID { get; set; }
        [XmlAttribute] public int MaxCount { get; set; }
    }

    public class ActionOrderWarningConfig
    {
        /// <summary>
        /// The warnings are stored as repeated Warning elements.
        /// </summary>
        [XmlElement("Warning")]
        public List<ActionOrderWarningInfo> ActionOrderWarningConfigInfos { get; set; } = new List<ActionOrderWarningInfo>();
    }

    /// <summary>本地指令的交易时段 (HHmmss).</summary>
    public class TradingTimeConfigInfo
    {
        /// <summary>
        /// Both times are HHmmss integers; for example, 93000 is 09:30:00.
        /// </summary>
        [XmlAttribute] public int BeginTime { get; set; }
        [XmlAttribute] public int EndTime { get; set; }
    }

    public class TradingTimeConfig
    {
        /// <summary>
        /// The sections are stored as repeated Section elements.
        /// </summary>
        [XmlElement("Section")]
        public List<TradingTimeConfigInfo> TradingTimeConfigInfos { get; set; } = new List<TradingTimeConfigInfo>();
    }
}
