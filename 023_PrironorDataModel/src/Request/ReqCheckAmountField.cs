using System.Xml.Serialization;
using Prironor.DataModel.BusinessFrame;
using System.Runtime.Serialization;
using Prironor.DataModel.Common;

namespace Prironor.DataModel.Request 
{
    /// <summary>
    ///  期权交易
    /// </summary>
    [DataContract]
    public class ReqCheckAmountField
    {
        /// <summary>
        /// 资金帐号/// 资金帐号
        /// </summary>
        [XmlElementAttribute(DataType = "string", IsNullable = false)]
        [DataMember]
        public string FundAccount { get; set; }
        /// <summary>
        /// 止损价 (a non-zero value makes the order a condition order)
        /// </summary>
        public double Stopprice { get; set; }

        /// <summary>
        /// 交易员号/// 交易员号
        /// </summary>
        [XmlElementAttribute(DataType = "string", IsNullable = false)]
        [DataMember]
        public string TraderId { get; set; }

        /// <summary>
        /// 经纪公司编码/// 经纪公司编码
        /// </summary>
        [XmlElementAttribute(DataType = "string", IsNullable = false)]
        [DataMember]
        public string BrokerId { get; set; }

        /// <summary>
        /// 交易品种/// 交易品种
        /// </summary>
        [XmlElementAttribute(DataType = "string", IsNullable = false)]
        [DataMember]
        public string ExchangeType { get; set; }

        /// <summary>
        /// 证券/合约交易代码/// 证券/合约交易代码
        /// </summary>
        [XmlElementAttribute(DataType = "string", IsNullable = false)]
        [DataMember]
        public string EntrustCode { get; set; }

        /// <summary>
        /// 交易方向/// 交易方向
        /// </summary>
        [XmlElementAttribute(IsNullable = false)]
        [DataMember]
        public char EntrustBs { get; set; }

        /// <summary>
        /// 开平标志/// 开平标志
        /// </summary>
        [XmlElementAttribute(IsNullable = false)]
        [DataMember]
        public char EntrustKp { get; set; }

        /// <summary>
        /// 投机套保/// 投机套保
        /// </summary>
        [XmlElementAttribute(IsNullable = false)]
        [DataMember]
        public char HedgeType { get; set; }
        
        /// <summary>
        /// 接入平台类型/// 接入平台类型
        /// </summary>
        [XmlElementAttribute(IsNullable = false)]
        [DataMember]
        public char AccessPlatType { get; set; }

        /// <summary>
        /// 委托价格/// 委托价格
        /// </summary>
        [XmlElementAttribute(DataType = "double", IsNullable = false)]
        [DataMember]
        public double EntrustPrice { get; set; }

        /// <summary>
        /// 委托属性/// 委托属性
        /// </summary>
        [XmlElementAttribute(DataType = "string", IsNullable = false)]
        [DataMember]
        public string EntrustProp { get; set; }

        /// <summary>
        /// 请求编号
        /// </summary>
        [XmlElementAttribute(DataType = "int", IsNullable = false)]
        [DataMember]
        public int RequestID { get; set; }

        /// <summary>
        /// 交易命令
        /// </summary>
        [XmlElementAttribute(IsNullable = false)]
        [DataMember]
        public OrderCommand OrderCommand { get; set; }

        /// <summary>
        /// 组合持仓ID
        /// </summary>
        [XmlElementAttribute(DataType = "string", IsNullable = false)]
        [DataMember]
        public string CombPositionID { get; set; }

        /// <summary>
        /// 机构属性
        /// </summary>
        [XmlElementAttribute(IsNullable = false)]
        [DataMember]
        public char OrganProp { get; set; }

        /// <summary>
        /// 委托类型
        /// </summary>
        [XmlElementAttribute(IsNullable = false)]
        [DataMember]
        public char EntrustType { get; set; }

        /// <summary>
        /// 资金组属性
        /// </summary>
        [XmlElementAttribute(IsNullable = false)]
        [DataMember]
        public char CashgroupProp { get; set; }
    }

}
