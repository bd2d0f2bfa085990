/*
 * Describes one choice in an order command menu. Its kind, display name, entrust property and
 * volume and time conditions are fixed at construction. Three flags derived from them tell an
 * order form whether it needs a minimum volume, a trigger price or an entrust price.
 */
using Prironor.DataModel.Common;
using EntrustPropConst = Prironor.DataModel.Common.EntrustProp;

namespace Prironor.Plugin.Trade.Model
{
    /// <summary>
    /// 委托命令信息：用于命令菜单中的选项
    /// </summary>
    public class OrderCommandInfo
    {
        /// <summary>
        /// Values are stored as given without checks; all setters are private, so an instance does
        /// not change after construction.
        /// </summary>
        public OrderCommandInfo(OrderCommandExt kind, string name, string entrustProp, VolumeCondition volCondition, TimeCondition timeCondition)
        {
            this.Kind = kind;
            this.Name = name;
            this.EntrustProp = entrustProp;
            this.VolCondition = volCondition;
            this.TimeCondition = timeCondition;
        }

        /// <summary>
        /// 命令类型 
        /// </summary>
        public OrderCommandExt Kind { get; private set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// 委托属性
        /// </summary>
        public string EntrustProp { get; private set; }

        /// <summary>
        /// 数量条件
        /// </summary>
        public VolumeCondition VolCondition { get; private set; }

        /// <summary>
        /// 时间条件
        /// </summary>
        public TimeCondition  TimeCondition { get; private set; }

        /// <summary>
        /// 是否需要最小成交量
        /// </summary>
        public bool NeedMinAmountParam
        {
            // Only the MMQuote volume condition needs the minimum-volume parameter.
            get { return this.VolCondition == VolumeCondition.MMQuote; }
        }

        /// <summary>
        /// 是否需要触发价格
        /// </summary>
        public bool NeedSpringPrice
        {
            get
            {
                // StopLossOrder and StopProfitOrder are also in the NeedEntrustPrice exclusion
                // list, so they take a trigger price without an entrust price, while StopLoss,
                // LimitLossOrder and LimitProfit need both.
                return this.EntrustProp == EntrustPropConst.StopLoss
                    || this.EntrustProp == EntrustPropConst.StopLossOrder
                    || this.EntrustProp == EntrustPropConst.StopProfitOrder
                    || this.EntrustProp == EntrustPropConst.LimitLossOrder
                    || this.EntrustProp == EntrustPropConst.LimitProfit;
            }
        }

        /// <summary>
        /// 是否需要委托价格
        /// </summary>
        public bool NeedEntrustPrice
        {
            get
            {
                // Written as an exclusion list, so any entrust property not named here, including
                // an unrecognised or null one, requires an entrust price.
                return this.EntrustProp != EntrustPropConst.MarketOrder
                    && this.EntrustProp != EntrustPropConst.StopLossOrder
                    && this.EntrustProp != EntrustPropConst.StopProfitOrder
                    && this.EntrustProp != EntrustPropConst.FiveQuote
                    && this.EntrustProp != EntrustPropConst.BestPrice
                    && this.EntrustProp != EntrustPropConst.SecuCounterPartyBestPrice
                    && this.EntrustProp != EntrustPropConst.SecuSelfPartyBestPrice
                    && this.EntrustProp != EntrustPropConst.SecuBestFivePriceToLimit
                    && this.EntrustProp != EntrustPropConst.SecuBestFivePriceFAK
                    && this.EntrustProp != EntrustPropConst.SecuMarketFAK
                    && this.EntrustProp != EntrustPropConst.SecuMarketFOK;
            }
        }

    }
}
