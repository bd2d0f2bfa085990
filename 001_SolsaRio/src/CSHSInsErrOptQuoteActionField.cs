/*
 * Describes one failed quote action: the account, exchange and instrument it concerned, the error
 * text, four integer date and time stamps, the session number and the QuoteActionRef string.
 */
using System.ComponentModel.Composition;

namespace CLRHSInsTraderApi
{
    public class CSHSInsErrOptQuoteActionField
    {
        public string AccountID
        {
            get;
            set;
        }
        public string ExchangeID
        {
            get;
            set;
        }

        public string InstrumentID
        {
            get;
            set;
        }
        public string ErrorMsg
        {
            get;
            set;
        }
        /// <summary>
        /// Dates and times here are plain ints with no encoding enforced, and an unset value reads
        /// as zero.
        /// </summary>
        public int TradingDay
        {
            get;
            set;
        }
        public int InsertDate
        {
            get;
            set;
        }
        public int InsertTime
        {
            get;
            set;
        }
        public int ReportTime
        {
            get;
            set;
        }
        public int SessionID
        {
            get;
            set;
        }
        public string QuoteActionRef
        {
            get;
            set;
        }

    }

}
