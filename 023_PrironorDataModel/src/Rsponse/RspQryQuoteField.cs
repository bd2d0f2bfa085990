/*
 * Holds one two-sided quote as a flat set of bid and ask properties, built either empty or copied
 * from a PushQuoteField. Update merges a later report into an existing row one side at a time and
 * skips any side whose status IsFinal already accepts. IsFinalState reports when both sides have
 * reached such a status. The row is changed in place, so anyone holding it sees the merged values.
 */
using Prironor.DataModel.Common;

namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// One two-sided quote of the quote query and the quote push; each side keeps its own status.
    /// </summary>
    public class RspQryQuoteField
    {
        /// <summary>
        /// The empty constructor leaves every status at '\0'. That status is not final, and when
        /// such a row is passed to Update as the newer report, both of its sides are skipped.
        /// </summary>
        public RspQryQuoteField()
        {
        }

        /// <summary>
        /// Quote row built from a quote push.
        /// </summary>
        public RspQryQuoteField(PushQuoteField push)
        {
            // Copies the identity fields and both sides from the push. ErrorNo and RequestID are
            // not copied, so they stay 0.
            AccountID = push.AccountID;
            ExchangeID = push.ExchangeID;
            InstrumentID = push.InstrumentID;
            QuoteBrokerID = push.QuoteBrokerID;
            QuoteRef = push.QuoteRef;
            QuoteSysID = push.QuoteSysID;
            ErrorInfo = push.ErrorMsg;
            BidOrderStatus = push.BidOrderStatus; BidOffsetFlag = push.BidOffsetFlag; BidHedgeType = push.BidHedgeType;
            BidOrderPrice = push.BidOrderPrice; BidOrderVolume = push.BidOrderVolume; BidTradePrice = push.BidTradePrice;
            BidTradeVolume = push.BidTradeVolume; BidCancelVolume = push.BidCancelVolume;
            BidOrderSysID = push.BidOrderSysID; BidBrokerOrderID = push.BidBrokerOrderID; BidOrderRef = push.BidOrderRef;
            AskOrderStatus = push.AskOrderStatus; AskOffsetFlag = push.AskOffsetFlag; AskHedgeType = push.AskHedgeType;
            AskOrderPrice = push.AskOrderPrice; AskOrderVolume = push.AskOrderVolume; AskTradePrice = push.AskTradePrice;
            AskTradeVolume = push.AskTradeVolume; AskCancelVolume = push.AskCancelVolume;
            AskOrderSysID = push.AskOrderSysID; AskBrokerOrderID = push.AskBrokerOrderID; AskOrderRef = push.AskOrderRef;
        }

        /// <summary>
        /// A status is final only when it equals one of the four EntrustStatus values cast to char.
        /// Any other char, '\0' included, counts as not final.
        /// </summary>
        private static bool IsFinal(char status)
        {
            return status == (char)EntrustStatus.Filled || status == (char)EntrustStatus.Cancelled
                || status == (char)EntrustStatus.PartFilledAndCancelled || status == (char)EntrustStatus.Rejected;
        }

        /// <summary>
        /// Both sides are filled, cancelled or rejected, so the quote can no longer change.
        /// </summary>
        public bool IsFinalState()
        {
            // Both sides must be final. For example, bid Filled with ask still at '\0' returns
            // false.
            return IsFinal(BidOrderStatus) && IsFinal(AskOrderStatus);
        }

        /// <summary>
        /// Takes a later report of one or both sides; a side in a final state keeps it. Returns
        /// whether anything changed.
        /// </summary>
        public bool Update(RspQryQuoteField newer)
        {
            bool changed = false;
            // A newer bid status of '\0' means the report carries nothing for the bid. That side
            // is then ignored, so a report that fills only the ask leaves the bid untouched.
            if (!IsFinal(BidOrderStatus) && newer.BidOrderStatus != '\0')
            {
                // Only status, trade volume and cancel volume count as a change. A trade price
                // that differs on its own is still copied, but it does not make the result true.
                changed |= BidOrderStatus != newer.BidOrderStatus || BidTradeVolume != newer.BidTradeVolume || BidCancelVolume != newer.BidCancelVolume;
                // Order price, order volume, offset, hedge type and the order IDs are never
                // updated here. They keep the values the row was built with.
                BidOrderStatus = newer.BidOrderStatus; BidTradeVolume = newer.BidTradeVolume; BidTradePrice = newer.BidTradePrice; BidCancelVolume = newer.BidCancelVolume;
            }
            // The ask side follows the same rules as the bid side, independently of it.
            if (!IsFinal(AskOrderStatus) && newer.AskOrderStatus != '\0')
            {
                changed |= AskOrderStatus != newer.AskOrderStatus || AskTradeVolume != newer.AskTradeVolume || AskCancelVolume != newer.AskCancelVolume;
                AskOrderStatus = newer.AskOrderStatus; AskTradeVolume = newer.AskTradeVolume; AskTradePrice = newer.AskTradePrice; AskCancelVolume = newer.AskCancelVolume;
            }
            // Returns true if either side changed, for example when the bid status moves to Filled
            // while the ask is unchanged.
            return changed;
        }

        public string AccountID { get; set; }
        public string AskBrokerOrderID { get; set; }
        public double AskCancelVolume { get; set; }
        public char AskHedgeType { get; set; }
        public char AskOffsetFlag { get; set; }
        public double AskOrderPrice { get; set; }
        public string AskOrderRef { get; set; }
        public char AskOrderStatus { get; set; }
        public string AskOrderSysID { get; set; }
        public double AskOrderVolume { get; set; }
        public double AskTradePrice { get; set; }
        public double AskTradeVolume { get; set; }
        public string BidBrokerOrderID { get; set; }
        public double BidCancelVolume { get; set; }
        public char BidHedgeType { get; set; }
        public char BidOffsetFlag { get; set; }
        public double BidOrderPrice { get; set; }
        public string BidOrderRef { get; set; }
        public char BidOrderStatus { get; set; }
        public string BidOrderSysID { get; set; }
        public double BidOrderVolume { get; set; }
        public double BidTradePrice { get; set; }
        public double BidTradeVolume { get; set; }
        public string ErrorInfo { get; set; }
        public int ErrorNo { get; set; }
        public string ExchangeID { get; set; }
        public string InstrumentID { get; set; }
        public string QuoteBrokerID { get; set; }
        public string QuoteRef { get; set; }
        public string QuoteSysID { get; set; }
        public int RequestID { get; set; }
    }
}
