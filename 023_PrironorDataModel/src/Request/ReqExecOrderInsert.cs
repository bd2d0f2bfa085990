using System.Runtime.Serialization;
using System.Xml.Serialization;
using Prironor.DataModel.BusinessFrame;
namespace Prironor.DataModel.Request 
{
    /// <summary>
    ///  行权指令
    /// </summary>
    [DataContract]
    public class ReqExecOrderInsert 
    {
        /// <summary>
        /// 请求编号
        /// </summary>
        [XmlElementAttribute(DataType = "int", IsNullable = false)]
        [DataMember]
        public int RequestID { get; set; }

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
        /// 委托备注
        /// </summary>
        [XmlElementAttribute(DataType = "string", IsNullable = false)]
        [DataMember]
        public string EntrustOccasion { get; set; }

        /// <summary>
        /// 行权指令引用
        /// </summary>
        [XmlElementAttribute(DataType = "string", IsNullable = false)]
        [DataMember]
        public string ExerciseReference { get; set; }

        /// <summary>
        /// 自动行权
        /// </summary>
        [XmlElementAttribute(IsNullable = false)]
        [DataMember]
        public char AutoDropFlag { get; set; }

        /// <summary>
        /// 申请期货持仓预留标志
        /// </summary>
        [XmlElementAttribute(IsNullable = false)]
        [DataMember]
        public char ApplyReserveFlag { get; set; }

        /// <summary>
        /// 申请期权持仓预留标志
        /// </summary>
        [XmlElementAttribute(IsNullable = false)]
        [DataMember]
        public char ApplyReserveFoptFlag { get; set; }

        /// <summary>
        /// 交易品种
        /// </summary>
        [XmlElementAttribute(DataType = "string", IsNullable = false)]
        [DataMember]
        public string ExchangeType { get; set; }

        /// <summary>
        /// 投机套保
        /// </summary>
        [XmlElementAttribute(IsNullable = false)]
        [DataMember]
        public char HedgeType { get; set; }

        /// <summary>
        /// 交易方向
        /// </summary>
        [XmlElementAttribute(IsNullable = false)]
        [DataMember]
        public char FuturesDirection { get; set; }

        /// <summary>
        /// 持仓标志
        /// </summary>
        [XmlElementAttribute(IsNullable = false)]
        [DataMember]
        public char PositionFlag { get; set; }

        /// <summary>
        /// 申请类型 0-正常行权 1-放弃行权
        /// </summary>
        [XmlElementAttribute(IsNullable = false)]
        [DataMember]
        public char ExecReportType { get; set; }
    }
}
