/*
 * Describes one futures order request for function 6411002 and writes it into a T2 packer. A
 * caller fills in the properties, then passes a packer to InitParams. InitParams first declares 27
 * named, typed fields and then appends one value per field in the same order. The password goes
 * out as bytes: Pwd encodes Password at the moment InitParams reads it, so Password must be set
 * before packing. The instance holds only caller-set state, and InitParams keeps no reference to
 * the packer once it returns.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
    //期货委托
    public class Req6411002:IApiReq
    {
        /// <summary>
        /// Takes no arguments and sets nothing, so every property starts at its type default (0,
        /// '\0' or null) until the caller assigns it. Any property left unset is packed with that
        /// default.
        /// </summary>
        public Req6411002()
		{
        }

        /// <summary>
        /// Fixed function number 6411002 reported through IApiReq; it does not depend on any
        /// property.
        /// </summary>
        public int FunctionID { get { return 6411002; } }

        /// <summary>
        /// Builds the request body in two passes. The AddField calls declare the schema, giving
        /// each field a name, a wire type and the same two size arguments. The AddValue calls then
        /// supply the values. Both passes follow one order, so adding, removing or moving a field
        /// needs the matching change in the other list, or values land under the wrong names.
        /// </summary>
        public void InitParams(IT2Packer packer,IT2DataHandler t2=null)
        {
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("ptinvest_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("trade_unit", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Declared as TYPE_RAW because its value is the byte array from Pwd, not the plain
            // Password string.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("futu_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("entrust_bs", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("futures_direction", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("hedge_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            // The only double field in this request; it is filled from EntrustPrice.
            packer.AddField("futu_entrust_price", T2PackerFieldType.TYPE_DOUBLE, 16000000, 4);
            packer.AddField("pt_entrust_prop", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("time_condition", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("volume_condition", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("fex_min_volume", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("scheme_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("schemedetail_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("direct_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("batch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            // Some wire names differ from the property names: pt_entrust_reference is filled from
            // EntrustReference, ptcombi_no from CombiNo, and futu_entrust_price from EntrustPrice.
            packer.AddField("pt_entrust_reference", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("ptcombi_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Declared last even though EntrustAmount sits earlier among the properties, so its
            // value is appended last too.
            packer.AddField("entrust_amount", T2PackerFieldType.TYPE_INT, 16000000, 4);
            // Values follow the field order above one for one: the 8th value is Pwd for the 8th
            // field, password, and the 27th is EntrustAmount for entrust_amount.
            packer.AddValue( OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(PtinvestAccount);
            packer.AddValue(BranchNo);
            packer.AddValue(TradeUnit);
            packer.AddValue(OperatorNo);
            // Reading Pwd runs PwdString2Byte on Password and then Crypto.EncodeExCSharp, and this
            // happens on every read. The resulting bytes fill the TYPE_RAW password field.
            packer.AddValue(Pwd);
            packer.AddValue(PasswordType);
            packer.AddValue(UserToken);
            // FutuCode comes before ExchangeType here to match futu_code preceding exchange_type
            // in the declarations, although the properties are listed the other way round.
            packer.AddValue(FutuCode);
            packer.AddValue(ExchangeType);
            packer.AddValue(EntrustBs);
            packer.AddValue(FuturesDirection);
            packer.AddValue(HedgeType);
            packer.AddValue(EntrustPrice);
            packer.AddValue(PtEntrustProp);
            packer.AddValue(TimeCondition);
            packer.AddValue(VolumeCondition);
            packer.AddValue(FexMinVolume);
            packer.AddValue(SchemeNo);
            packer.AddValue(SchemedetailNo);
            packer.AddValue(DirectNo);
            packer.AddValue(BatchNo);
            packer.AddValue(EntrustReference);
            packer.AddValue(CombiNo);
            packer.AddValue(EntrustAmount);
        }
        /// <summary>
        /// Settable per instance; InitParams does not pack it.
        /// </summary>
        public int RequestID { get; set; }

        /* 操作营业部代码 */
        public int OpBranchNo{ get;set;}

        /* 委托方式 */
        public char OpEntrustWay{ get;set;}

        /* 站点地址 */
        public string OpStation{ get;set;}

        /* 账户代码 */
        public string PtinvestAccount{ get;set;}

        /* 财务账户所属营业部代码 */
        public int BranchNo{ get;set;}

        /* 交易单元 */
        public string TradeUnit{ get;set;}

        /* 操作员代码 */
        public string OperatorNo{ get;set;}

        /* 操作(确认)密码 */
        public char PasswordType{ get;set;}

        /* 操作员密钥 */
        public string UserToken{ get;set;}

        /* 交易所类型 */
        public string ExchangeType{ get;set;}

        /* 交易所代码 */
        public string FutuCode{ get;set;}

        /* 委托方向 */
        public char EntrustBs{ get;set;}

        /* 期货方向 */
        public char FuturesDirection{ get;set;}

        /* 套期保值类型 */
        public char HedgeType{ get;set;}

        /* 委托数量 */
        public int EntrustAmount{ get;set;}

        /* 委托价格 */
        public double EntrustPrice{ get;set;}

        /* 委托属性 */
        public string PtEntrustProp{ get;set;}

        /* 有效期类型 */
        public char TimeCondition{ get;set;}

        /* 成交量类型 */
        public char VolumeCondition{ get;set;}

        /* 最小成交量 */
        public int FexMinVolume{ get;set;}

        /* 策略编码 */
        public string SchemeNo{ get;set;}

        /* 策略实例编码 */
        public string SchemedetailNo{ get;set;}

        /* 定向编号 */
        public int DirectNo{ get;set;}

        /* 批次号 */
        public int BatchNo{ get;set;}

        /* 柜台委托号 */
        public string EntrustReference{ get;set;}

        /* 组合策略编号 */
        public string CombiNo{ get;set;}

        /* 提前行权触发价 */
        public double SpringPrice{ get;set;}

        /* 委托日数 */
        public int ValidDate{ get;set;}

        /* 成交类型 */
        public char WeaveType{ get;set;}

        /* 第二操作代码 */
        public string SecondCode{ get;set;}

        /* 跨市场套利代码 */
        public string ArbitCode{ get;set;}

        /* 委托发起方 */
        public string EntrustOccasion{ get;set;}

        /* 交易密码 */
        public string Password{ get;set;}

        /* 交易密码,满足T2标准要求 */
        public byte[] Pwd{ get{ return Crypto.EncodeExCSharp(Password.PwdString2Byte()); }}
    }
}
