using System;

namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// Order amount check reply. MaxEntrustAmount, EnableAmount, StoreUnit, HighAmount and
    /// EnableBuyAmount are Int32, so no value above 2147483647 fits. StoreUnit and HighAmount have
    /// the same names and types in RspCheckCode.
    /// </summary>
    public class RspCheckAmount
    {
        /// <summary>
        ///请求编号
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        ///错误号
        /// </summary>
        public int ErrorNo { get; set; }
        /// <summary>
        ///错误信息
        /// </summary>
        public String ErrorInfo { get; set; }
        /// <summary>
        ///最大下单数量
        /// </summary>
        public Int32 MaxEntrustAmount { get; set; }
        /// <summary>
        ///可下单数量
        /// </summary>
        public Int32 EnableAmount { get; set; }
        /// <summary>
        ///组合持仓ID
        /// </summary>
        public String CombPositionID { get; set; }
        /// <summary>
        ///LOF场内基金T+0的股票赎回的最小下单单位（股）
        /// </summary>
        public Int32 StoreUnit { get; set; }
        /// <summary>
        ///参考申购数量/赎回数量
        /// </summary>
        public Int32 HighAmount { get; set; }
        /// <summary>
        ///可申购数量
        /// </summary>
        public Int32 EnableBuyAmount { get; set; }
        /// <summary>
        ///交易单元
        /// </summary>
        public String TradeUnit { get; set; }
    }
}
