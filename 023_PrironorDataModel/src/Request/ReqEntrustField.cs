/*
 * Holds one securities or futures/options order in a class that also serves for withdraws. The
 * main block describes the order: account, market, code, direction, open/close, hedge, amount,
 * price, command, a nullable command extension, price type and combination fields. The withdraw
 * region identifies an existing order by entrust number, date, confirm id, session and withdraw
 * reference, and the last block carries routing and LME fields. Most members are marked for both
 * XmlSerializer and DataContract. CoveredFlag, InstructNo and DirectNo have no DataMember, so
 * DataContract serialization leaves them out, though XmlSerializer still writes them as public
 * properties. OrderCommandExt alone is nullable and is written as nil when null.
 */
using System.Xml.Serialization;
using System.Runtime.Serialization;
using Prironor.DataModel.Common;
namespace Prironor.DataModel.Request 
{
    /// <summary>
    /// 证券委托/期货期权委托
    /// </summary>
    [DataContract]
    public class ReqEntrustField
    {
        /// <summary>
        /// Only ManualOrderIndicator is preset. Every other member keeps its type default until
        /// set: null strings, '\0' chars, zero numbers, the zero value of each enum and a null
        /// OrderCommandExt.
        /// </summary>
        public ReqEntrustField()
        {
            // Setting NormalOrder here gives an order that never touches the LME fields a definite
            // indicator, whatever the enum's zero value is. XmlSerializer runs this constructor,
            // so XML missing the element keeps NormalOrder. DataContract deserialization does not
            // run constructors, so a missing member there stays at the enum's zero value instead.
            ManualOrderIndicator = LMEManualOrderIndicator.NormalOrder;
        }
        /// <summary>
        /// 请求编号
        /// </summary>
        [XmlElementAttribute(DataType = "int", IsNullable = false)]
        [DataMember]
        public int RequestID { get; set; }

        /// <summary>
        /// LME委托引用
        /// </summary>
        [XmlElementAttribute(DataType = "string", IsNullable = false)]
        [DataMember]
        public string EntrustReference { get; set; }
        /// <summary>
        /// 备兑标志
        /// </summary>
        public char CoveredFlag { get; set; }
        /// <summary>
        /// 指令编号
        /// </summary>
        public string InstructNo { get; set; }
        /// <summary>
        /// 直连编号
        /// </summary>
        public int DirectNo { get; set; }

        /// <summary>
        /// 被停单委托引用
        /// </summary>
        [XmlElementAttribute(IsNullable = false)]
        [DataMember]
        public string StpOrderRef { get; set; }


        /// <summary>
        /// 操作员代码
        /// </summary>
        [XmlElementAttribute(DataType = "string", IsNullable = false)]
        [DataMember]
        public string OperatorNo { get; set; }

        /// <summary>
        /// 密码
        /// </summary>
        [XmlElementAttribute(DataType = "string", IsNullable = false)]
        [DataMember]
        public string Password { get; set; }

        /// <summary>
        /// 资金帐号
        /// </summary>
        [XmlElementAttribute(DataType = "string", IsNullable = false)]
        [DataMember]
        public string FundAccount { get; set; }

        /// <summary>
        /// 交易品种
        /// </summary>
        [XmlElementAttribute(DataType = "string", IsNullable = false)]
        [DataMember]
        public string ExchangeType { get; set; }

        /// <summary>
        /// 证券/合约交易代码
        /// </summary>
        [XmlElementAttribute(DataType = "string", IsNullable = false)]
        [DataMember]
        public string EntrustCode { get; set; }

        /// <summary>
        /// 交易方向
        /// </summary>
        [XmlElementAttribute(IsNullable = false)]
        [DataMember]
        public char EntrustBs { get; set; }

        /// <summary>
        /// 开平标志
        /// </summary>
        [XmlElementAttribute(IsNullable = false)]
        [DataMember]
        public char EntrustKp { get; set; }

        /// <summary>
        /// 投机套保
        /// </summary>
        [XmlElementAttribute(IsNullable = false)]
        [DataMember]
        public char Hedge { get; set; }

        /// <summary>
        /// 委托数量
        /// </summary>
        [XmlElementAttribute(DataType = "int", IsNullable = false)]
        [DataMember]
        public int EntrustAmount { get; set; }

        /// <summary>
        /// 委托价格
        /// </summary>
        [XmlElementAttribute(DataType = "double", IsNullable = false)]
        [DataMember]
        public double EntrustPrice { get; set; }

        /// <summary>
        /// 交易命令
        /// </summary>
        [XmlElementAttribute(IsNullable = false)]
        [DataMember]
        public OrderCommand OrderCommand { get; set; }

        /// <summary>
        /// 期权下单最小数量
        /// </summary>
        [XmlElementAttribute(DataType = "int", IsNullable = false)]
        [DataMember]
        public int Fex_min_volume { get; set; }

        /// <summary>
        /// 执行价格
        /// </summary>
        [XmlElementAttribute(IsNullable = false)]
        [DataMember]
        public double SpringPrice { get; set; }

        /// <summary>
        /// 组合持仓ID
        /// </summary>
        [XmlElementAttribute(DataType = "string", IsNullable = false)]
        [DataMember]
        public string CombPositionID { get; set; }

        /// <summary>
        /// Weave类型
        /// </summary>
        [XmlElementAttribute(IsNullable = false)]
        [DataMember]
        public char Weave_type { get; set; }

        /// <summary>
        /// 委托属性
        /// </summary>
        [XmlElementAttribute(DataType = "string", IsNullable = false)]
        [DataMember]
        public string EntrustProp { get; set; }

        /// <summary>
        /// 委托条件
        /// </summary>
        [XmlElementAttribute(IsNullable = false)]
        [DataMember]
        public char Time_condition { get; set; }

        /// <summary>
        /// 成交条件/// 成交条件
        /// </summary>
        [XmlElementAttribute(IsNullable = false)]
        [DataMember]
        public char Volume_condition { get; set; }

        /// <summary>
        /// 证券合约二
        /// </summary>
        [XmlElementAttribute(DataType = "string", IsNullable = false)]
        [DataMember]
        public string SecondCode { get; set; }

        /// <summary>
        /// 组合合约
        /// </summary>
        [XmlElementAttribute(DataType = "string", IsNullable = false)]
        [DataMember]
        public string ArbitCode { get; set; }

        /// <summary>
        /// 交易命令扩张字段
        /// </summary>
        [XmlElementAttribute(IsNullable = true)]
        [DataMember]
        public OrderCommandExt? OrderCommandExt { get; set; }

        /// <summary>
        /// 价位跳数
        /// </summary>
        [XmlElementAttribute(DataType = "double", IsNullable = false)]
        [DataMember]
        public double Addticks { get; set; }

        /// <summary>
        /// 价格类型
        /// </summary>
        [XmlElementAttribute(IsNullable = false)]
        [DataMember]
        public PriceType Pt { get; set; }

        #region 撤单

        /// <summary>
        /// 委托编号
        /// </summary>
        [XmlElementAttribute(DataType = "int", IsNullable = false)]
        [DataMember]
        public int EntrustNo { get; set; }

        /// <summary>
        /// 初始日期
        /// </summary>
        [XmlElementAttribute(DataType = "int", IsNullable = false)]
        [DataMember]
        public int InitDate { get; set; }

        /// <summary>
        /// 委托日期-报盘时间
        /// </summary>
        [XmlElementAttribute(DataType = "string", IsNullable = false)]
        [DataMember]
        public string ConfirmId { get; set; }

        /// <summary>
        /// 前置机会话编号-报单引用
        /// </summary>
        [XmlElementAttribute(DataType = "int", IsNullable = false)]
        [DataMember]
        public int SessionNo { get; set; }

        /// <summary>
        /// 撤单委托引用
        /// </summary>
        [XmlElementAttribute(DataType = "string", IsNullable = false)]
        [DataMember]
        public string WithdrawReference { get; set; }

        #endregion

        /// <summary>
        /// 交易员代码
        /// </summary>
        [XmlElementAttribute(DataType = "string", IsNullable = false)]
        [DataMember]
        public string TraderId { get; set; }


        /// <summary>
        /// 资产账户
        /// </summary>
        [XmlElementAttribute(DataType = "string", IsNullable = false)]
        [DataMember]
        public string ProdAccount { get; set; }

        /// <summary>
        /// 组合编号
        /// </summary>
        [XmlElementAttribute(DataType = "string", IsNullable = false)]
        [DataMember]
        public string CombiNo { get; set; }

        /// <summary>
        /// 经济公司编码/// 经济公司编码
        /// </summary>
        [XmlElementAttribute(DataType = "string", IsNullable = false)]
        [DataMember]
        public string BrokerId { get; set; }

        /// <summary>
        /// 接入平台类型/// 接入平台类型
        /// </summary>
        [XmlElementAttribute(IsNullable = false)]
        [DataMember]
        public char AccessPlatType { get; set; }

        /// <summary>
        /// 子系统代号/// 子系统代号
        /// </summary>
        [XmlElementAttribute(DataType = "int", IsNullable = false)]
        [DataMember]
        public int SubSysId { get; set; }

        /// <summary>
        /// 电子设备华东/// 电子设备华东
        /// </summary>
        [XmlElementAttribute(DataType = "string", IsNullable = false)]
        [DataMember]
        public string TelePhone { get; set; }

        /// <summary>
        /// 有效日期
        /// </summary>
        [XmlElementAttribute(DataType = "int", IsNullable = false)]
        [DataMember]
        public int ValidDate { get; set; }


        /// <summary>
        /// LME字段
        /// </summary>
        /// <value>The manual order indicator.</value>
        [XmlElementAttribute(IsNullable = false)]
        [DataMember]
        public LMEManualOrderIndicator ManualOrderIndicator { get; set; }

        /// <summary>
        /// MifidAlgorithmId is a string paired with MifidAlgorithmIdType below. It stays null
        /// unless assigned, and with IsNullable = false a null value is left out of the XML rather
        /// than written as nil.
        /// </summary>
        [XmlElementAttribute(DataType = "string", IsNullable = false)]
        [DataMember]
        public string MifidAlgorithmId { get; set; }

        /// <summary>
        /// No constructor preset covers this enum, so unless it is assigned it holds the enum's
        /// zero value and is serialized as that value.
        /// </summary>
        [XmlElementAttribute(IsNullable = false)]
        [DataMember]
        public LMEMifidAlgorithmIdType MifidAlgorithmIdType { get; set; }
         
    }

    /// <summary>
    /// 委托请求扩展方法
    /// </summary>
    public static class RspReqEntrustFieldEx
    {
        /// <summary>
        /// Keys an order by its fund account alone, so every order for the same FundAccount gets
        /// the same key regardless of market, code or operator. For example, FundAccount "A1" gives
        /// the key "A1", and so does any other order on "A1".
        /// </summary>
        public static string GetUserKey(this ReqEntrustField req)
        {
            // string.Format turns a null FundAccount into an empty string rather than throwing, so
            // all requests without an account share one key. A null req throws a
            // NullReferenceException at the property access, because an extension method does not
            // guard its receiver.
            return string.Format("{0}", req.FundAccount);
        }
    }
}
