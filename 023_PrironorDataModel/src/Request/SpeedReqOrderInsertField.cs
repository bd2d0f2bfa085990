using Prironor.DataModel.BusinessFrame;
using System.Runtime.Serialization;
using Prironor.DataModel.Common;

namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 委托录入
    /// </summary>
    [DataContract]
    public class SpeedReqOrderInsertField : IRequest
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
        /// 价位跳数/// 价位跳数
        /// </summary>
        [DataMember]
        public double MinVolume { get; set; }

        /// <summary>
        /// 开平标志/// 开平标志
        /// </summary>
        [DataMember]
        public char OffsetFlag { get; set; }

        /// <summary>
        /// 交易命令/// 交易命令
        /// </summary>
        [DataMember]
        public string OrderCommand { get; set; }

        /// <summary>
        /// 委托价格/// 委托价格
        /// </summary>
        [DataMember]
        public double OrderPrice { get; set; }

        /// <summary>
        /// 报单引用/// 报单引用
        /// </summary>
        [DataMember]
        public string OrderRef { get; set; }
         
        /// <summary>
        /// 委托数量/// 委托数量
        /// </summary>
        [DataMember]
        public double OrderVolume { get; set; }

        /// <summary>
        /// 执行价格/// 执行价格
        /// </summary>
        [DataMember]
        public double SpringPrice { get; set; }

        /// <summary>
        /// 互换单标志/// 互换单标志
        /// </summary>
        [DataMember]
        public char SwapOrderFlag { get; set; }

        /// <summary>
        /// 请求编号
        /// </summary>
        [DataMember]
        public int RequestID { get; set; }
    }
}
