/*
 * Order lifecycle states, from unsent (0) through reported, part-filled, cancelled, filled and
 * invalid (9), with UnKnow (10) as the catch-all; WithDrawRejected adds 11.
 */
using System.ComponentModel;

namespace SELLAFEN
{
    /// <summary>
    /// 委托状态 
    /// </summary>
    public enum EntrustStatus
    {
        [Description("未报")]
        UnCommit,
        [Description("待报")]
        WaitCommit,
        [Description("已报")]
        Comitted,
        /// <summary>
        /// Reported with a cancel pending and nothing filled yet; PartDealWaitWithDraw (4) is the
        /// same state after a partial fill.
        /// </summary>
        [Description("已报待撤")]
        ComittedAndWaitWithDraw,
        [Description("部成待撤")]
        PartDealWaitWithDraw,
        /// <summary>
        /// Part of the quantity filled and the rest withdrawn, unlike WithDrawed (6), where the
        /// whole order was cancelled.
        /// </summary>
        [Description("部撤")]
        PartWithDrawed,
        [Description("已撤")]
        WithDrawed,
        [Description("部成")]
        PartDealed,
        [Description("已成")]
        Dealed,
        [Description("废单")]
        Invalid,
        [Description("未知")]
        UnKnow,
        // Names other SELLAFEN parts use for these values.
        WithDrawRejected = 11,
        /// <summary>
        /// Every name from here on reuses an existing value, e.g. Canceled is 6, Rejected is 9,
        /// INIT is 0; ToString on such a value may return any of its names, and a switch cannot
        /// list two aliases of one value.
        /// </summary>
        Canceled = WithDrawed,
        EntrustCanceled = WithDrawed,
        AllWithDraw = WithDrawed,
        ES_Cancel = WithDrawed,
        eWithdrawn = WithDrawed,
        CANCEL = WithDrawed,
        交易所撤单 = WithDrawed,
        Deleted = WithDrawed,
        PartCanceled = PartWithDrawed,
        EntrustPartCanceled = PartWithDrawed,
        ES_PartialCanceled = PartWithDrawed,
        ePartWithdrawn = PartWithDrawed,
        Rejected = Invalid,
        废单 = Invalid,
        WaitEntrust = WaitCommit,
        WaitSend = WaitCommit,
        Await = WaitCommit,
        DelegateWaitStatus = WaitCommit,
        WaitReport = WaitCommit,
        INIT = UnCommit,
        Done = Dealed,
        AllDeal = Dealed,
        EntrustFinish = Dealed,
        EntrustSended = Comitted,
        SEND = Comitted,
        eSubmit = Comitted,
        NotifyOk = Comitted,
        ePartDeal = PartDealed,
        PART_SUCC = PartDealed,
        PartialDealWait = PartDealed,
        eWithdrawing = ComittedAndWaitWithDraw,
        UNKNOW = UnKnow,
        Unknow = UnKnow,
        /// <summary>
        /// Both this and the two UNKNOW spellings above equal UnKnow (10).
        /// </summary>
        PSEUDO_CONSTANT = UnKnow,
    }
}
