/*
 * Feeds the inherited scenario calculation with the legs of one received strategy instead of the
 * per-underlying groups. MsgHandle rebuilds AnalysisObservableCollection from the strategy's
 * open-interest rows. It fills strike, price and expiry from the option and market tables,
 * subscribes the option legs for quotes, sets the analysis expiry and recalculates. The Ready,
 * Legs and Underlying overrides point the base Calculate at that collection and at the security
 * last price of currentShowChartType, so ETFModelDic plays no part here.
 */
using CommonDataInterfaceCenter;
using HSUCF.WPF.Core;
using StrategicPortfolioTrading;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace StrategicPortfolioManagement
{
    /// <summary>
    /// 策略管理页下方的情景分析：收到策略列表选中的策略（StrategicModel）后，把它的持仓腿装进
    /// AnalysisObservableCollection，按理论持仓（currentHoldType 1）或实控持仓（2）计算，曲线与取值沿用
    /// 策略交易的情景分析计算。
    /// </summary>
    public class SituationAnalysisViewModel : StrategicPortfolioTrading.SituationAnalysisViewModel, IHandle<StrategicModel>
    {
        /// <summary>
        /// Hides the base id; the constructor passes this value to the base constructor, so this
        /// instance subscribes under its own id instead of the trading page's.
        /// </summary>
        public new static readonly string currentHandleId = "StrategicPortfolioManagementSituationAnalysisViewModel";

        public double STInit;
        public ObservableCollection<OneKeyStrategyModel> AnalysisObservableCollection = new ObservableCollection<OneKeyStrategyModel>();
        public StrategicModel currentStrategicModel;
        /// <summary>策略自定义波动率（百分数）</summary>
        public double strategyOwnVolatility;
        /// <summary>1 理论持仓 2 实控持仓</summary>
        public int currentHoldType = 1;
        /// <summary>定时重算（间隔毫秒，视图设置）</summary>
        public new System.Timers.Timer dispatcherTimer = new System.Timers.Timer(5000);

        public ObservableCollection<string> DateModels { get { return GetValue(() => DateModels); } set { SetValue(() => DateModels, value); } }
        public string SelectedDateModel { get { return GetValue(() => SelectedDateModel); } set { SetValue(() => SelectedDateModel, value); } }
        public ObservableCollection<string> AnalysisVolatilityModels { get { return GetValue(() => AnalysisVolatilityModels); } set { SetValue(() => AnalysisVolatilityModels, value); } }
        public string SelectedAnalysisVolatilityModel { get { return GetValue(() => SelectedAnalysisVolatilityModel); } set { SetValue(() => SelectedAnalysisVolatilityModel, value); } }

        public SituationAnalysisViewModel() : base(currentHandleId)
        {
            DateModels = new ObservableCollection<string> { "到期日", "自定义日期" };
            SelectedDateModel = DateModels[0];
            AnalysisVolatilityModels = new ObservableCollection<string> { "历史波动率", "自定义波动率" };
            SelectedAnalysisVolatilityModel = AnalysisVolatilityModels[0];
            List<string> underlyings = TradeUtility.getInstance().GetOptionType();
            // Empty when no underlying is listed, which keeps Ready false until a strategy sets
            // the type.
            currentShowChartType = underlyings != null && underlyings.Count > 0 ? underlyings[0] : "";
            // Elapsed is raised on a thread-pool thread; AsyncMethod only starts a task, so no
            // dispatcher is needed here.
            dispatcherTimer.Elapsed += (s, e) => AsyncMethod();
        }

        /// <summary>
        /// 选中的策略：装入其非合计行的持仓腿，标的取第一条腿的品种，分析到期日取策略到期日，随后重算。
        /// </summary>
        public void MsgHandle(StrategicModel value, string srcHandleID = null)
        {
            // A null strategy, or one without rows, leaves the previous legs and parameters in
            // place.
            if (value == null || value.OpenInterests == null) return;
            currentStrategicModel = value;
            // The strategy's own rate and dividend replace the values the base held, before any
            // leg is priced.
            dRiskFreeRate = value.d_riskFreeRate;
            dDividend = value.d_dividend;
            Dictionary<string, CommonMarketInfo> market = TradeUtility.getInstance().GetMarketData();
            Dictionary<string, CommonOptionInfo> options = TradeUtility.getInstance().GetOptionData();
            // Cleared first so legs of the previously selected strategy never mix with the new
            // ones.
            AnalysisObservableCollection.Clear();
            foreach (OpenInterestModel item in value.OpenInterests.Where(i => !i.IsTotalRow && !string.IsNullOrEmpty(i.FuturesContractCode)))
            {
                // Direction text "2" becomes 2 and any other text 1. The expiry prefers the option
                // table's end_date over the row's own month, and IsCheck true makes every leg
                // count in Legs.
                var leg = new OneKeyStrategyModel
                {
                    OptionCode = item.FuturesContractCode,
                    CategoryCode = item.CategoryCode,
                    DirectionType = item.DirectionType == "2" ? 2 : 1,
                    OptionType = item.OptionType,
                    OptionMonth = options != null && options.ContainsKey(item.FuturesContractCode) ? options[item.FuturesContractCode].end_date : item.OptionMonth,
                    AmountPerHand = item.AmountPerHand.ToString(),
                    TheoryHoldAmount = item.TheoryHoldAmount,
                    ChooseHoldAmount = item.ChooseHoldAmount,
                    IsCheck = true
                };
                // Without a market entry the strike stays unset, which PayoffLeg.From turns into
                // 0.
                if (market != null && market.ContainsKey(item.FuturesContractCode))
                {
                    CommonMarketInfo info = market[item.FuturesContractCode];
                    leg.StrikePrice = info.ExercisePrice.ToString();
                    leg.NowPrice = info.LastPrice.ToString();
                    leg.OptionType = info.OptionType.ToString();
                }
                // Holding type 2 takes the chosen amount and anything else takes the theory
                // amount; e.g. theory 10 and chosen 6 give 6 only when currentHoldType is 2. The
                // choice is fixed per leg here, so a later change of currentHoldType applies from
                // the next MsgHandle.
                leg.OrderTotalAmount = currentHoldType == 2 ? leg.ChooseHoldAmount : leg.TheoryHoldAmount;
                AnalysisObservableCollection.Add(leg);
            }
            if (AnalysisObservableCollection.Count > 0)
            {
                // The first leg's category becomes the underlying whose security price Underlying
                // reads.
                currentShowChartType = AnalysisObservableCollection[0].CategoryCode;
            }
            // 期权腿订阅行情（同策略交易的报价板），推送的最新价更新腿的现价并重算
            List<OneKeyStrategyModel> legs = AnalysisObservableCollection.ToList();
            // The snapshot holds the same leg objects as the collection, so price pushes reach the
            // legs being charted. Legs whose OptionCode equals CategoryCode are the underlying
            // itself and are left out of the subscription.
            var filter = new CommonOptionMarketFilter
            {
                Id = currentHandleId,
                Optionlist = legs.Where(l => !l.OptionCode.Equals(l.CategoryCode)).Select(l => l.OptionCode).ToList()
            };
            // Every push updates all legs with that code and recalculates the whole analysis.
            filter.EventName += info =>
            {
                foreach (OneKeyStrategyModel leg in legs.Where(l => l.OptionCode == info.OptionCode))
                {
                    leg.NowPrice = info.LastPrice.ToString();
                }
                AsyncMethod();
            };
            TradeUtility.getInstance().GetAllOptionMarketByFilter(filter);
            // Set before the final AsyncMethod so the first curves already use the strategy's
            // expiry.
            SelectedAnalysisModel.ExpireDate = value.strategic_expire_date;
            AsyncMethod();
        }

        protected override bool Ready()
        {
            // Only a non-empty underlying is required, since the legs come from
            // AnalysisObservableCollection and not from ETFModelDic.
            return !string.IsNullOrEmpty(currentShowChartType);
        }

        protected override List<PayoffLeg> Legs()
        {
            // All checked legs count, whatever their CategoryCode.
            return AnalysisObservableCollection.Where(l => l.IsCheck).Select(PayoffLeg.From).ToList();
        }

        /// <summary>标的现价取证券行情最新价，并记入 STInit。</summary>
        protected override double Underlying()
        {
            Dictionary<string, CommonSecMarketInfo> sec = TradeUtility.getInstance().GetMarketSecData();
            if (sec != null && sec.ContainsKey(currentShowChartType))
            {
                // When the security has no entry the previous STInit is returned; at its initial 0
                // the base Calculate returns 0 and draws nothing.
                STInit = ObvaVelUtils.StringToDouble(sec[currentShowChartType].last_price);
            }
            return STInit;
        }
    }
}
