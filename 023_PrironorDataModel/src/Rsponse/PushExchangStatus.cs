using System;

namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// Pushed exchange status. ExchStatus, EnTradeFlag, FutuProductType and ReportFlag are Char and
    /// read '\0' until set. FutuCodeType is a String even though the other type fields are Char.
    /// </summary>
    public class PushExchangStatus
    {
        /// <summary>
        ///市场类型
        /// </summary>
        public string FutuExchType { get; set; }

        /// <summary>
        ///交易所状态
        /// </summary>
        public Char ExchStatus { get; set; }

        /// <summary>
        ///远程可交易标志
        /// </summary>
        public Char EnTradeFlag { get; set; }

        /// <summary>
        ///产品类型
        /// </summary>
        public Char FutuProductType { get; set; }

        /// <summary>
        ///市场合约代码
        /// </summary>
        public string FutuCode { get; set; }

        /// <summary>
        ///期货证券代码类型
        /// </summary>
        public string FutuCodeType { get; set; }

        /// <summary>
        ///合规申报风控标志
        /// </summary>
        public Char ReportFlag { get; set; }
    }
}
