namespace Prironor.Business.Core.Services
{
    /// <summary>
    /// Working state of one order; the remaining quantity is OrderVolume - TradeVolume -
    /// CancelVolume.
    /// </summary>
    public class OrderField
    {
        /// <summary> 委托指令单号 </summary>
        public string InstructNo { get; set; }

        /// <summary> 会话编号 </summary>
        public int SessionNo { get; set; }

        /// <summary> 报单引用 </summary>
        public string OrderRef { get; set; }

        /// <summary> 委托数量 </summary>
        public int OrderVolume { get; set; }

        /// <summary> 成交数量 </summary>
        public int TradeVolume { get; set; }

        /// <summary> 撤单数量 </summary>
        public int CancelVolume { get; set; }

        /// <summary> 委托状态 </summary> 
        public char OrderStatus { get; set; }


        /// <summary>
        /// Example: 10 ordered, 3 traded, 2 cancelled gives 5 still working.
        /// </summary>
        public int GetPendingVol()
        {
            return OrderVolume - TradeVolume - CancelVolume;
        }

    }
}
