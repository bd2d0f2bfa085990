using Prironor.DataModel.BusinessFrame;
using System.Runtime.Serialization;

namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 行权指令录入
    /// </summary>
    [DataContract]
    public class SpeedReqExerciseOrderInsertField : IRequest
    {
        /// <summary>
        /// 交易所代码/// 交易所代码
        /// </summary>
        [DataMember]
        public string ExchangeID { get; set; }

        /// <summary>
        /// 行权指令报单引用
        /// </summary>
        [DataMember]
        public string ExerciseRef { get; set; }

        /// <summary>
        /// 行权指令操作类型/// 行权指令操作类型
        /// </summary>
        [DataMember]
        public char ExerciseType { get; set; }

        /// <summary>
        /// 投机套保标志
        /// </summary>
        [DataMember]
        public char HedgeType { get; set; }

        /// <summary>
        /// 合约代码/// 合约代码
        /// </summary>
        [DataMember]
        public string InstrumentID { get; set; }

        /// <summary>
        /// 数量
        /// </summary>
        [DataMember]
        public double OrderVolume { get; set; }

        /// <summary>
        /// 请求编号
        /// </summary>
        [DataMember]
        public int RequestID { get; set; }
    }
}
