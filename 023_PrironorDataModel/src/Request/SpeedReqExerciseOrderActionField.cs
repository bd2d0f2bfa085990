using Prironor.DataModel.BusinessFrame;
using System.Runtime.Serialization;

namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 行权指令撤销
    /// </summary>
    [DataContract]
    public class SpeedReqExerciseOrderActionField : IRequest
    {
        /// <summary>
        /// 交易所代码/// 交易所代码
        /// </summary>
        [DataMember]
        public string ExchangeID { get; set; }

        /// <summary>
        /// 行权指令申报单在交易所的编号
        /// </summary>
        [DataMember]
        public string ExerciseOrderSysID { get; set; }

        /// <summary>
        /// 行权指令报单引用
        /// </summary>
        [DataMember]
        public string ExerciseRef { get; set; }

        /// <summary>
        /// 用户会话序列号/// 用户会话序列号
        /// </summary>
        [DataMember]
        public int SessionID { get; set; }

        /// <summary>
        /// 请求编号
        /// </summary>
        [DataMember]
        public int RequestID { get; set; }
    }

}
