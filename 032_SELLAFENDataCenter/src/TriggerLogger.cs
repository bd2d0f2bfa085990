/*
 * Builds a flat log record of a trigger event, stamped with local time when the record is created.
 * Each order-specific constructor first runs the TriggerInfos constructor, which copies account,
 * account type, trigger, model and strategy ids, then adds fields from a stock request, a stock
 * response or a future response. No constructor sets TriggerInfo or Direction, so they keep their
 * defaults unless assigned afterwards.
 */
using System;

namespace SELLAFEN.DataCenter
{
    public class TriggerLogger
    {
        /// <summary>
        /// Leaves TriggerTime at the DateTime default and all strings null.
        /// </summary>
        public TriggerLogger()
        {
        }

        public TriggerLogger(TriggerInfos triggerInfos)
        {
            // The time is when this record is built, not when the order was placed or answered.
            this.TriggerTime = DateTime.Now;
            this.AccountType = triggerInfos.AccountType;
            this.Account = triggerInfos.Account;
            this.TriggerId = triggerInfos.TriggerId;
            this.ModelId = triggerInfos.ModelId;
            this.StrategyID = triggerInfos.StrategyID;
        }

        /// <summary>
        /// A request carries no entrust number, so EntrustNo stays null here.
        /// </summary>
        public TriggerLogger(TriggerInfos triggerInfos, StockEntrustRequest request)
            : this(triggerInfos)
        {
            this.EntrustBS = request.EntrustBS;
            this.EntrustPrice = request.EntrustPrice;
            this.BatchNo = request.BatchNo;
        }

        public TriggerLogger(TriggerInfos triggerInfos, StockEntrustResponse response)
            : this(triggerInfos)
        {
            this.EntrustBS = response.EntrustBS;
            this.EntrustPrice = response.EntrustPrice;
            this.BatchNo = response.BatchNo;

            this.EntrustPrice = response.EntrustPrice;
            // The numeric entrust number is stored as text so stock and future records share one
            // EntrustNo field.
            this.EntrustNo = response.EntrustNo.ToString();
        }

        /// <summary>
        /// Only EntrustNo is filled, from ArbitrageHelper.GetFutureKey; EntrustBS, EntrustPrice and
        /// BatchNo keep their defaults.
        /// </summary>
        public TriggerLogger(TriggerInfos triggerInfos, FutureEntrustResponse request)
            : this(triggerInfos)
        {
            this.EntrustNo = ArbitrageHelper.GetFutureKey(request);
        }

        public DateTime TriggerTime
        {
            get;
            set;
        }

        public OptionGroupAccountType AccountType
        {
            get;
            set;
        }

        public string Account
        {
            get;
            set;
        }

        public string TriggerId
        {
            get;
            set;
        }

        public string TriggerInfo
        {
            get;
            set;
        }

        public string ModelId
        {
            get;
            set;
        }

        public string StrategyID
        {
            get;
            set;
        }

        public EntrustBS EntrustBS
        {
            get;
            set;
        }

        public int BatchNo
        {
            get;
            set;
        }

        public string EntrustNo
        {
            get;
            set;
        }

        public double EntrustPrice
        {
            get;
            set;
        }

        public FuturesDirection Direction
        {
            get;
            set;
        }
    }
}
