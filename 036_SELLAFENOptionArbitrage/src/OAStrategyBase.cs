/*
 * Defines what option arbitrage strategies share and the helpers they use. BestGroup carries a
 * strategy's chosen forward or reverse candidate, with its rounded open and close spreads and
 * average traded amount. OAStrategyBase declares the pricing and group-building methods each
 * strategy implements. Its helpers turn an option or underlying into an order leg, validate
 * quotes, round spreads to n_f decimals and write to the UI log. Its bindable settings are stored
 * through the Region base's GetValue and SetValue, keyed by a property expression.
 */
using HSUCF.Log;
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Collections.Generic;
using System.Text;

namespace SELLAFEN.OptionArbitrage
{
    /// <summary>
    /// 最佳套利策略，包含正向和反向
    /// </summary>
    public class BestGroup
    {

        /// <summary>
        /// 策略
        /// </summary>
        public OAStrategyBase Strategy { get; set; }

        /// <summary>
        /// 买卖方向
        /// </summary>
        public EntrustBS BSDirection { get; set; }

        /// <summary>
        /// 套利的期权数据
        /// </summary>
        public List<OAOptionTCode> OptionTCodes { get; set; }

        /// <summary>
        /// 开仓差额
        /// </summary>
        public double OpenDiff { get; set; }

        /// <summary>
        /// 平仓差额
        /// </summary>
        public double CloseDiff { get; set; }

        /// <summary>
        /// 成交量
        /// </summary>
        public long AvgAmount { get; set; }
    }


    /// <summary>
    /// Derived strategies implement six abstract members: two FindBestGroups overloads,
    /// GetCloseDiff, CreateOpenGroup, GetBusinessDiff and GetOpenBusinessDiff.
    /// </summary>
    public abstract class OAStrategyBase : Region
    {
        #region winvalue

        /// <summary>
        /// 小数位数
        /// </summary>
        protected int n_f = 4;

        /// <summary>
        /// 策略名称
        /// </summary>
        public string StrategyName { get; set; }
        
        /// <summary>
        /// 开仓阈值
        /// </summary>
        public double OpenThreshold
        {
            // The value lives in the Region base's store, looked up by this property expression,
            // not in a backing field; the same holds for IsChecked and RateAdjustment.
            get => GetValue(() => OpenThreshold);
            set => SetValue(() => OpenThreshold, value);
        }
       
        /// <summary>
        /// 是否选中
        /// </summary>
        public bool IsChecked
        {
            get => GetValue(() => IsChecked);
            set => SetValue(() => IsChecked, value);
        }

        /// <summary>
        /// 利率调整值
        /// </summary>
        public double RateAdjustment
        {
            get => GetValue(() => RateAdjustment);
            set => SetValue(() => RateAdjustment, value);
        }

        #endregion

        #region method

        /// <summary>
        /// 最佳正向反向组合
        /// </summary>
        /// <param name="optionTCodes">套利合约参数</param>
        /// <param name="bestGroup">最佳正向差额信息</param>
        /// <param name="bestRevGroup">最佳反向差额信息</param>
        /// <returns>false是计算出错</returns>
        public abstract bool FindBestGroups(List<OAOptionTCode> optionTCodes, out BestGroup bestGroup, out BestGroup bestRevGroup);

        /// <summary>
        /// 最佳正向反向组合
        /// </summary>
        /// <param name="optionTCodes">套利合约参数</param>
        /// <param name="bestGroup">最佳正向差额信息</param>
        /// <param name="bestRevGroup">最佳反向差额信息</param>
        /// <param name="str">日志信息</param>
        /// <returns>false是计算出错</returns>
        public abstract bool FindBestGroups(List<OAOptionTCode> optionTCodes, out BestGroup bestGroup, out BestGroup bestRevGroup, out StringBuilder str);

        /// <summary>
        /// 计算平仓修正值
        /// </summary>
        /// <param name="optionCodes">期权信息</param>
        /// <param name="entrustBS">委托方向</param>
        /// <returns>当前修正值(Diff)</returns>
        public abstract double GetCloseDiff(List<OAOptionTCode> optionCodes, EntrustBS entrustBS);
        
        /// <summary>
        /// 创建开仓组合
        /// </summary>
        /// <param name="optionTCodes">期权对信息</param>
        /// <param name="entrustBS">委托方向</param>
        /// <returns>开仓组合</returns>
        public abstract List<OAGroupCode> CreateOpenGroup(List<OAOptionTCode> optionTCodes, EntrustBS entrustBS);

        /// <summary>
        /// 计算成交修正值
        /// </summary>
        /// <param name="groupTradeSum">组合成交数据</param>
        /// <param name="optionTCodes">期权信息</param>
        /// <returns>平均成交价格(Diff)</returns>
        public abstract double GetBusinessDiff(OAGroupTradeSum groupTradeSum, List<OAOptionTCode> optionTCodes);

        /// <summary>
        /// 计算开仓修正值
        /// </summary>
        /// <param name="optionTCodes">期权信息</param>
        /// <param name="entrustBS">委托方向</param>
        /// <returns>实际开仓价格(Diff)</returns>
        public abstract double GetOpenBusinessDiff(List<OAOptionTCode> optionTCodes, EntrustBS entrustBS);

        /// <summary>
        /// 期权合约生成套利固定数组
        /// </summary>
        /// <param name="optionCode">期权合约</param>
        /// <param name="entrustBS">委托买卖方向</param>
        /// <returns>套利数据</returns>
        public OAGroupCode OptionCode2GroupCode(OAOptionCode optionCode, EntrustBS entrustBS)
        {
            // A null option gives a null leg, which CreateOpenGroup adds to its list as is.
            if (optionCode == null)
            {
                return null;
            }
            // Each option leg is one contract per group. Holdings are copied from the option's
            // BuyHoldAmount and SellHoldAmount at the time of the call.
            var actCode = new OAGroupCode()
            {
                GroupCode = optionCode.OptionCode,
                CodeName = optionCode.OptionName,
                CodeType = OptionGroupCodeType.OPTION,
                ContractType = optionCode.Type,
                StrikePrice = optionCode.StrikePrice,
                EntrustAmount = 1,
                BuyHoldAmount = optionCode.BuyHoldAmount,
                SellHoldAmount = optionCode.SellHoldAmount,
                Option = optionCode,
                BSDirection = entrustBS,
                MarketType = optionCode.MarketType,
                MoneyMultiplier = optionCode.Multiplier
            };
            return actCode;
        }

        /// <summary>
        /// 标的资产生成套利固定数组
        /// </summary>
        /// <param name="subjectCode">标的资产</param>
        /// <param name="entrustBS">委托买卖方向</param>
        /// <returns>最接近ATM期权合约套利数据</returns>
        public OAGroupCode SubjectCode2GroupCode(OASubjectCode subjectCode, EntrustBS entrustBS)
        {
            // A null underlying gives a null leg.
            if (subjectCode == null)
            {
                return null;
            }
            //选中行权日第一个期权行作为ATM合约
            var atm = subjectCode.OptionQuotations.FirstOrDefault()?.ATMOptionTCode.COptionCode;

            // Quantity per group defaults to 1. In HKOP and SSOP markets it is the ATM call's
            // multiplier rounded down to a multiple of 100 by integer division, e.g. 10000 stays
            // 10000 and 1050 becomes 1000. The ATM call comes from the first OptionQuotations
            // entry; the null-conditional yields null when that list is empty.
            int einc = 1;
            if (subjectCode.MarketType == "HKOP" || subjectCode.MarketType == "SSOP")
            {
                einc = (atm.Multiplier / 100) * 100;
            }
            // The ATM call is attached as Option so the underlying leg carries a contract
            // reference, and the holding amounts are cast to int.
            var actCode = new OAGroupCode()
            {
                GroupCode = subjectCode.SubjectCode,
                CodeName = subjectCode.SubjectCode,
                CodeType = OptionGroupCodeType.SUBJECT,
                BSDirection = entrustBS,
                EntrustAmount = einc,
                BuyHoldAmount = (int)subjectCode.BuyHoldAmount,
                SellHoldAmount = (int)subjectCode.SellHoldAmount,
                MarketType = subjectCode.MarketType,
                Option = atm,
                MoneyMultiplier = subjectCode.MoneyMultiplier
            };
            return actCode;
        }

        /// <summary>
        /// 检测期权报价信息
        /// </summary>
        /// <param name="option">期权合约信息</param>
        /// <returns>false表示无效报价</returns>
        protected bool CheckPrice(OAOptionCode option)
        {
            // Both sides must be strictly positive; a zero or negative quote on either side marks
            // the option unpriced, and FindBestGroups skips it.
            if (option.BuyPrice > decimal.Zero && option.SellPrice > decimal.Zero)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 检测期权标的报价信息
        /// </summary>
        /// <param name="underlying">标的合约信息</param>
        /// <returns>false表示无效报价</returns>
        protected bool CheckPrice(OASubjectCode underlying)
        {
            // Same rule for the underlying: both BuyPrice and SellPrice must exceed zero.
            if (underlying.BuyPrice > decimal.Zero && underlying.SellPrice > decimal.Zero)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 记录客户端日志
        /// </summary>
        /// <param name="info">日志</param>
        /// <param name="loglevel">日志级别</param>
        protected void ShowLog(string info, HSLogLevel loglevel)
        {
            // Invoke runs the append on the UI dispatcher thread and blocks the caller until it
            // finishes. When Container is null, the null-conditional skips logging.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                ((QCControl)Container)?.LogRegion.AddLog(info, loglevel);
            }));
        }

        /// <summary>
        /// 四舍五入
        /// </summary>
        /// <param name="val">原始值</param>
        /// <returns>舍入值</returns>
        protected double Round(double val)
        {
            // Rounds the magnitude away from zero and reapplies the sign, so Round(-x) equals
            // -Round(x) and negating before or after rounding gives the same spread. With n_f = 4,
            // 0.012346 becomes 0.0123 and -0.012346 becomes -0.0123.
            return Math.Sign(val) * Math.Round(Math.Abs(val), n_f, MidpointRounding.AwayFromZero);
        }
        #endregion
    }
}
