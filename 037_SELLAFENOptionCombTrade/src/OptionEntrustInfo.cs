/*
 * Holds one order record for the option combination trading code, filled from either a futures
 * order query response or a stock option order item. Each of the two conversion methods sets
 * AccountType to mark which source the record came from. Each stores the caller's key in EntrustNo
 * and the source's own order number in EntrustID, copies price and quantities, and derives the
 * canceled quantity from the order status. The properties are plain field accessors with no
 * checks, and an instance keeps default values until one of the conversion methods is called.
 */
namespace SELLAFEN.OptionCombTrade
{
    using SELLAFEN;
    using IUV.Common.Models;
    using IUV.Component.Quote.Socket;
    using IUV.Core.WpfBase;
    using IUV.Data.EntityModel.TradeDomain;
    using IUV.Data.EntityModel.TradeDomain.Future;
    using System.Data.Common;
    using System.Runtime.CompilerServices;

    public class OptionEntrustInfo
    {
        /// <summary>
        /// Holds the caller-supplied entrustKey, not the source's order number; that number is kept
        /// separately in entrustId.
        /// </summary>
        private string entrustNo;
        /// <summary>
        /// Written only by the stock option conversion, so a record filled from a futures response
        /// keeps its previous value (null on a fresh instance).
        /// </summary>
        private string exchangeType;
        private double entrustPrice;
        private int entrustAmount;
        private int businessAmount;
        private int canceledAmount;
        private EntrustBS entrustDirection;
        private FuturesDirection ocDirection;
        private OptionGroupAccountType accountType;
        /// <summary>
        /// frontId, sessionId and orderRef are written only by the futures conversion; the stock
        /// option conversion leaves them unchanged.
        /// </summary>
        private int frontId;
        private int sessionId;
        private string orderRef;
        private string entrustId;

        public string EntrustNo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => 
                this.entrustNo;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this.entrustNo = value;
        }

        public string ExchangeType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => 
                this.exchangeType;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this.exchangeType = value;
        }

        public double EntrustPrice
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => 
                this.entrustPrice;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this.entrustPrice = value;
        }

        public int EntrustAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => 
                this.entrustAmount;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this.entrustAmount = value;
        }

        public int BusinessAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => 
                this.businessAmount;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this.businessAmount = value;
        }

        public int CanceledAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => 
                this.canceledAmount;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this.canceledAmount = value;
        }

        public EntrustBS EntrustDirection
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => 
                this.entrustDirection;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this.entrustDirection = value;
        }

        public FuturesDirection OCDirection
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => 
                this.ocDirection;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this.ocDirection = value;
        }

        public OptionGroupAccountType AccountType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => 
                this.accountType;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this.accountType = value;
        }

        public int FrontId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => 
                this.frontId;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this.frontId = value;
        }

        public int SessionId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => 
                this.sessionId;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this.sessionId = value;
        }

        public string OrderRef
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => 
                this.orderRef;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this.orderRef = value;
        }

        public string EntrustID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => 
                this.entrustId;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => 
                this.entrustId = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FutureEntrustInfoResponse2EnturstInfo(FutureEntrustQueryResponse info, string entrustKey)
        {
            // Marks the record as coming from a futures account so later code can tell the two
            // sources apart.
            this.AccountType = OptionGroupAccountType.TradeFuture;
            // The lookup key passed in becomes EntrustNo, while the exchange-side number from info
            // goes to EntrustID below.
            this.EntrustNo = entrustKey;
            this.EntrustPrice = info.EntrustPrice;
            this.EntrustAmount = info.EntrustAmount;
            this.BusinessAmount = info.BusinessAmount;
            this.FrontId = info.FrontId;
            this.SessionId = info.SessionId;
            this.OrderRef = info.OrderRef;
            this.EntrustID = info.EntrustNo;
            // This must run after EntrustAmount and BusinessAmount are assigned, because it reads
            // them back from this object. For example, a canceled order of 10 with 3 traded gives
            // 10 - 3 = 7 canceled. Any status other than the two cancel states gives 0, even if
            // the order is partly unfilled.
            this.CanceledAmount = ((info.EntrustStatus == EntrustStatus.ES_Cancel) || (info.EntrustStatus == EntrustStatus.ES_PartialCanceled)) ? (this.EntrustAmount - this.BusinessAmount) : 0;
            this.EntrustDirection = info.EntrustBS;
            this.OCDirection = info.FuturesDirection;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StockOptionEntrustInfoResponse2EnturstInfo(OptionEntrustItem info, string entrustKey)
        {
            this.AccountType = OptionGroupAccountType.StockOption;
            this.EntrustNo = entrustKey;
            // Only this path sets ExchangeType. FrontId, SessionId and OrderRef are not touched
            // here, so they keep their earlier values.
            this.ExchangeType = info.ExchangeType;
            this.EntrustPrice = info.EntrustPrice;
            this.EntrustAmount = info.EntrustAmount;
            this.BusinessAmount = info.BusinessAmount;
            // Uses the same rule as the futures path: unfilled quantity counts as canceled only
            // for ES_Cancel or ES_PartialCanceled, else 0.
            this.CanceledAmount = ((info.EntrustStatus == EntrustStatus.ES_Cancel) || (info.EntrustStatus == EntrustStatus.ES_PartialCanceled)) ? (this.EntrustAmount - this.BusinessAmount) : 0;
            this.EntrustDirection = info.EntrustBS;
            // The item's order number is turned into text with ToString so that it fits the string
            // EntrustID.
            this.EntrustID = info.EntrustNo.ToString();
            // Every EntrustOC value other than Close is mapped to Open, so this path stores only
            // those two directions, whereas the futures path copies its direction unchanged.
            this.OCDirection = (info.EntrustOC == FuturesDirection.Close) ? FuturesDirection.Close : FuturesDirection.Open;
        }
    }
}
