using Prironor.DataModel.BusinessFrame;
using System.Runtime.Serialization;
using Prironor.DataModel.Common;

namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 查询最大报单数量请求
    /// </summary>
    [DataContract]
    public class SpeedReqQueryMaxOrderVolumeField : IRequest
    {
        /// <summary>
        /// 买卖/// 买卖
        /// </summary>
        [DataMember]
        public char Direction { get; set; }

        /// <summary>
        /// 交易所代码/// 交易所代码
        /// </summary>
        [DataMember]
        public string ExchangeID { get; set; }

        /// <summary>
        /// 投机套保标志/// 投机套保标志
        /// </summary>
        [DataMember]
        public char HedgeType { get; set; }

        /// <summary>
        /// 合约代码/// 合约代码
        /// </summary>
        [DataMember]
        public string InstrumentID { get; set; }

        /// <summary>
        /// 开平标志/// 开平标志
        /// </summary>
        [DataMember]
        public char OffsetFlag { get; set; }

        /// <summary>
        /// 委托价格/// 委托价格
        /// </summary>
        [DataMember]
        public double OrderPrice { get; set; }

        /// <summary>
        /// 请求编号
        /// </summary>
        [DataMember]
        public int RequestID { get; set; }

        /// <summary>
        /// 交易命令
        /// </summary>
        [DataMember]
        public string OrderCommand { get; set; }
    }
}
