/*
 * Withdraws an exercise instruction that has already been entered. The instruction is identified
 * at the exchange by ExchangeID with ExerciseOrderSysID, by its reference ExerciseRef, by
 * ExerciseNo and SessionNo, and by BrokerOrderID. ExecOrderActionRef labels this withdraw itself.
 * Account, contract, apply flag, amount, exchange type and ExecReportType repeat the instruction's
 * details. Every member carries both XmlElement and DataMember, so XmlSerializer and DataContract
 * serialization see the same set. With IsNullable = false, XmlSerializer leaves a null string out
 * of the XML rather than writing nil, so the receiver sees the element as absent.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Request 
{
    /// <summary>
    ///  行权指令撤单
    /// </summary>
    [DataContract]
    public class ReqExerciseOrderActionField 
    {
        /// <summary>
        /// 请求编号
        /// </summary>
        [XmlElementAttribute(DataType = "int", IsNullable = false)]
        [DataMember]
        public int RequestID { get; set; }

        /// <summary>
        /// 行权指令报单操作引用
        /// </summary>
        [XmlElementAttribute(DataType = "string", IsNullable = false)]
        [DataMember]
        public string ExecOrderActionRef { get; set; }

        /// <summary>
        /// 交易所代码/// 交易所代码
        /// </summary>
        [XmlElementAttribute(DataType = "string", IsNullable = false)]
        [DataMember]
        public string ExchangeID { get; set; }

        /// <summary>
        /// 行权指令状态发生变化的行权指令申报单在交易所的编号
        /// </summary>
        [XmlElementAttribute(DataType = "string", IsNullable = false)]
        [DataMember]
        public string ExerciseOrderSysID { get; set; }

        /// <summary>
        /// 行权指令状态发生变化的行权指令申报单
        ///的报单引用
        /// </summary>
        [XmlElementAttribute(DataType = "string", IsNullable = false)]
        [DataMember]
        public string ExerciseRef { get; set; }

        /// <summary>
        /// 交易代码
        /// </summary>
        [XmlElementAttribute(DataType = "string", IsNullable = false)]
        [DataMember]
        public string FuturesAccount { get; set; }

        /// <summary>
        /// 合约代码
        /// </summary>
        [XmlElementAttribute(DataType = "string", IsNullable = false)]
        [DataMember]
        public string Code { get; set; }

        /// <summary>
        /// 操作标志
        /// </summary>
        [XmlElementAttribute(IsNullable = false)]
        [DataMember]
        public char ApplyFlag { get; set; }

        /// <summary>
        /// 申请数量
        /// </summary>
        [XmlElementAttribute(DataType = "int", IsNullable = false)]
        [DataMember]
        public int ApplyAmount { get; set; }

        /// <summary>
        /// 行权指令申请编号
        /// </summary>
        [XmlElementAttribute(DataType = "int", IsNullable = false)]
        [DataMember]
        public int ExerciseNo { get; set; }

        /// <summary>
        /// 委托备注
        /// </summary>
        [XmlElementAttribute(DataType = "string", IsNullable = false)]
        [DataMember]
        public string EntrustOccasion { get; set; }

        /// <summary>
        /// 前置机会话编号
        /// </summary>
        [XmlElementAttribute(DataType = "int", IsNullable = false)]
        [DataMember]
        public int SessionNo { get; set; }

        /// <summary>
        /// 行权指令引用
        /// </summary>
        [XmlElementAttribute(DataType = "string", IsNullable = false)]
        [DataMember]
        public string ExerciseReference { get; set; }

        /// <summary>
        /// 交易品种
        /// </summary>
        [XmlElementAttribute(DataType = "string", IsNullable = false)]
        [DataMember]
        public string ExchangeType { get; set; }

        /// <summary>
        /// BrokerOrderID is a string, as the other ids here are, so leading zeros or letters pass
        /// through unchanged. XmlSerializer omits it when null, while DataContract serialization
        /// still writes it, as nil.
        /// </summary>
        [XmlElementAttribute(DataType = "string", IsNullable = false)]
        [DataMember]
        public string BrokerOrderID { get; set; }

        /// <summary>
        /// 申请类型 0-正常行权 1-放弃行权
        /// </summary>
        [XmlElementAttribute(IsNullable = false)]
        [DataMember]
        public char ExecReportType { get; set; }
    }
}
