using System;

namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// Pushed risk event. FutucodeType differs only in case from FutuCodeType in PushExchangStatus.
    /// C# names are case sensitive, so copying between the two types by property name misses this
    /// one.
    /// </summary>
    public class PushRiskRtn
    {
        /// <summary>
        ///交易账户
        /// </summary>
        public string TraderAccount { get; set; }

        /// <summary>
        ///交易市场
        /// </summary>
        public string ExchangeType { get; set; }

        /// <summary>
        ///市场合约代码
        /// </summary>
        public string FutuCode { get; set; }

        /// <summary>
        ///期货证券代码类型
        /// </summary>
        public string FutucodeType { get; set; }

        /// <summary>
        ///风控事件编号
        /// </summary>
        public string FutuRiskId { get; set; }

        /// <summary>
        ///监控还是控制标志
        /// </summary>
        public Char FutuRiskFlag { get; set; }

        /// <summary>
        ///风控类别
        /// </summary>
        public Char FutuRiskType { get; set; }

        /// <summary>
        ///风控内容
        /// </summary>
        public string FutuRiskContent { get; set; }
    }
}
