using HSUCF.WPF.Core;
using IUV.Common.Models;

namespace Prironor.DataModel.Hq.Rsponse
{
    /// <summary>
    /// Every property is stored and read through the base class GetValue/SetValue, keyed by the
    /// property's own expression, so bound views hear of each change.
    /// </summary>
    public class RspQryHistickSearchDatetime : ViewModelBase
    {
        /// <summary>
        /// 合约代码不带市场
        /// </summary>
        public string Code
        {
            get { return GetValue(() => Code); }
            set { SetValue(() => Code, value); }
        }

        /// <summary>
        /// 合约类型代码
        /// A股：11，B股：12，基金：13，债券：14，权证：15，期货：21，股票指数：22，商品指数：23，债券指数：24，ETF：25，回购：31，期权：40，Repo-L：100，RLN-T+1：255
        /// </summary>
        public string HqTypeCode
        {
            get { return GetValue(() => HqTypeCode); }
            set { SetValue(() => HqTypeCode, value); }
        }

        /// <summary>
        /// 统计开始时间
        /// </summary>
        public ulong StartDateTime
        {
            get { return GetValue(() => StartDateTime); }
            set { SetValue(() => StartDateTime, value); }
        }

        /// <summary>
        /// 统计截止时间
        /// </summary>
        public ulong EndDateTime
        {
            get { return GetValue(() => EndDateTime); }
            set { SetValue(() => EndDateTime, value); }
        }

        /// <summary>
        /// 开始位置
        /// </summary>
        public uint StartPos
        {
            get { return GetValue(() => StartPos); }
            set { SetValue(() => StartPos, value); }
        }

        /// <summary>
        /// 是否全部日期标识，0：否，1：是
        /// </summary>
        public short AllDateFlag
        {
            get { return GetValue(() => AllDateFlag); }
            set { SetValue(() => AllDateFlag, value); }
        }

        /// <summary>
        /// 统计数据量
        /// </summary>
        public uint Data
        {
            get { return GetValue(() => Data); }
            set { SetValue(() => Data, value); }
        }

        /// <summary>
        /// 成交时间
        /// </summary>
        public uint BusinessTime
        {
            get { return GetValue(() => BusinessTime); }
            set { SetValue(() => BusinessTime, value); }
        }

        /// <summary>
        /// 行情价*10000
        /// </summary>
        public uint HqPx
        {
            // Scaled by 10000 as an integer, so a price of 10.25 arrives as 102500.
            get { return GetValue(() => HqPx); }
            set { SetValue(() => HqPx, value); }
        }

        /// <summary>
        /// 成交数量
        /// </summary>
        public ulong BusinessAmount
        {
            get { return GetValue(() => BusinessAmount); }
            set { SetValue(() => BusinessAmount, value); }
        }

        /// <summary>
        /// 成交金额*10000
        /// </summary>
        public ulong BusinessBalance
        {
            get { return GetValue(() => BusinessBalance); }
            set { SetValue(() => BusinessBalance, value); }
        }

        /// <summary>
        /// 成交笔数
        /// </summary>
        public uint BusinessCount
        {
            get { return GetValue(() => BusinessCount); }
            set { SetValue(() => BusinessCount, value); }
        }

        /// <summary>
        /// 成交方向
        /// </summary>
        public int BusinessDirection
        {
            get { return GetValue(() => BusinessDirection); }
            set { SetValue(() => BusinessDirection, value); }
        }
        /// <summary>
        /// 持仓数量
        /// </summary>
        public long Amount
        {
            get { return GetValue(() => Amount); }
            set { SetValue(() => Amount, value); }
        }

        /// <summary>
        /// Copies only the code, start and end, traded quantity and balance. Every other QuoteSnapshot
        /// member keeps its default, and a null argument throws NullReferenceException at the first
        /// read.
        /// </summary>
        public static QuoteSnapshot ConvertToQuoteSnapshot(RspQryHistickSearchDatetime histick)
        {
            QuoteSnapshot quote = new QuoteSnapshot();
            quote.ProdCode = histick.Code;
            // Explicit ulong-to-int conversion is unchecked by default. Values up to 2147483647
            // pass unchanged, while larger ones keep only their low 32 bits, so 2147483648 becomes
            // -2147483648.
            quote.StartTradeDate = (int)histick.StartDateTime;
            quote.EndTradeDate = (int)histick.EndDateTime;
            // TotalAmount receives BusinessAmount, the traded quantity. BusinessCount, HqPx and
            // Amount are not carried over.
            quote.TotalAmount = histick.BusinessAmount;
            // Still scaled by 10000, so a balance of 12.5 passes on as 125000.
            quote.TotalBalance = histick.BusinessBalance;
            return quote;
        }
    }
}
