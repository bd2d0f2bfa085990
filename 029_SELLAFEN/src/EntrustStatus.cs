using System.ComponentModel;

namespace SELLAFEN
{
    /// <summary>
    /// 委托状态 
    /// </summary>
    public enum EntrustStatus
    {
        /// <summary>
        /// The order runs from not yet sent, through sent and partly filled or withdrawn, to filled
        /// and rejected, with UnKnow last at value 10.
        /// </summary>
        [Description("未报")]
        UnCommit,
        [Description("待报")]
        WaitCommit,
        [Description("已报")]
        Comitted,
        [Description("已报待撤")]
        ComittedAndWaitWithDraw,
        [Description("部成待撤")]
        PartDealWaitWithDraw,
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
        UnKnow
    }
}
