/*
 * Builds the request for a plain combination-contract order (function 8105002) in the form a T2
 * packer expects. Callers fill the public properties, then pass a packer to InitParams. InitParams
 * first declares all 35 fields with their wire names and types, then appends the property values
 * in the same order. The order matters because AddValue carries no field name, so each value lands
 * in the field declared at the same position. The plain-text Password is never packed: the Pwd
 * getter encodes it to bytes on each read, and those bytes fill the raw password field, while
 * RequestID stays on the object and is not packed.
 */
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;

namespace Prironor.Api.Ufx.VELMENIA.Request
{
    using Comm;

    /// <summary>
    /// 普通组合合约委托
    /// </summary>
    public class Req8105002 : IApiReq
    {
        /// <summary>
        /// 请求识别ID
        /// </summary>
        public int RequestID { set; get; }
        /// <summary>
        /// 操作分支号，二级代理商
        /// </summary>
        public int OpBranchNo { set; get; }
        /// <summary>
        /// 委托方式，标准委托
        /// </summary>
        public char OpEntrustWay { set; get; }
        /// <summary>
        /// OpStation, BranchNo, TraderAccount and OperatorNo have no description of their own; they
        /// are packed as the op_station string, branch_no int, trader_account string and
        /// operator_no string fields, in that order, directly after op_entrust_way.
        /// </summary>
        public string OpStation { set; get; }
        public int BranchNo { set; get; }
        public string TraderAccount { set; get; }
        public string OperatorNo { set; get; }
        /// <summary>
        /// 委托密码，密码明文，16字节长度
        /// </summary>
        public string Password { set; get; }
        /// <summary>
        /// 密码类别，委托密码
        /// </summary>
        public char PasswordType { set; get; }
        /// <summary>
        /// 令牌品种号+特征码
        /// </summary>
        public string UserToken { set; get; }
        /// <summary>
        /// 交易员ID
        /// </summary>
        public string TraderId { set; get; }
        /// <summary>
        /// Packed as the prod_account string field, which sits between trader_id and exchange_type
        /// on the wire.
        /// </summary>
        public string ProdAccount { set; get; }
        /// <summary>
        /// 交易所类别
        /// </summary>
        public string ExchangeType { set; get; }
        /// <summary>
        /// 套保类型，空无
        /// </summary>
        public char WeaveType { set; get; }
        /// <summary>
        /// 套利组合编码
        /// </summary>
        public string ArbitCode { set; get; }
        /// <summary>
        /// 期货编码
        /// </summary>
        public string FutuCode { set; get; }
        /// <summary>
        /// 现货编码
        /// </summary>
        public string SecondCode { set; get; }
        /// <summary>
        /// 委托方向
        /// </summary>
        public char EntrustBs { set; get; }
        /// <summary>
        /// 开平状态标志
        /// </summary>
        public char FuturesDirection { set; get; }
        /// <summary>
        /// 套保标志，投机
        /// </summary>
        public char HedgeType { set; get; }
        /// <summary>
        /// 委托数量
        /// </summary>
        public int EntrustAmount { set; get; }
        /// <summary>
        /// 期货委托价格
        /// </summary>
        public double FutuEntrustPrice { set; get; }
        /// <summary>
        /// 套利价差
        /// </summary>
        public double SpringPrice { set; get; }
        /// <summary>
        /// 产品投机套保属性
        /// </summary>
        public string PtEntrustProp { set; get; }
        /// <summary>
        /// 成交时间条件
        /// </summary>
        public char TimeCondition { set; get; }
        /// <summary>
        /// 成交数量条件
        /// </summary>
        public char VolumeCondition { set; get; }
        /// <summary>
        /// 最小成交数量，0
        /// </summary>
        public int FexMinVolume { set; get; }
        /// <summary>
        /// 有效日期
        /// </summary>
        public int ValidDate { set; get; }
        /// <summary>
        /// 产品冻结编码
        /// </summary>
        public string InstructNo { set; get; }
        /// <summary>
        /// 组合编码
        /// </summary>
        public string PtcombiNo { set; get; }

        /// <summary>
        /// 产品超文本引用
        /// </summary>
        public string PtEntrustReference { set; get; }

        /// <summary>
        /// 当日平标志，普通开平
        /// </summary>
        public char TodayFlag { set; get; }
        /// <summary>
        /// 委托联系电话
        /// </summary>
        public string TelePhone { set; get; }
        /// <summary>
        /// 手工委托标志
        /// </summary>
        public char ManualOrderIndicator { set; get; }
        /// <summary>
        /// 交易算法标识
        /// </summary>
        public string MifidAlgorithmId { set; get; }
        /// <summary>
        /// 算法标识类型
        /// </summary>
        public int MifidAlgorithmIdType { set; get; }

        /// <summary>
        /// 明文密码加密后的密文
        /// 密文长度等于密码Password长度
        /// </summary>
        public byte[] Pwd
        {
            // Nothing is cached. Each read converts the current Password with Tool.PwdString2Byte
            // and encodes the result, so a later change to Password shows up in the next read, and
            // InitParams reads it once per call.
            get
            {
                return Crypto.EncodeExCSharp(
                    Tool.PwdString2Byte(this.Password));
            }
        }

        #region IApiReq 成员

        /// <summary>
        /// Constant function number for this request, equal to the digits in the class name. A
        /// request class copied from this one must change it together with the field list.
        /// </summary>
        public int FunctionID
        {
            get
            {
                return 8105002;
            }
        }

        /// <summary>
        /// Every field is declared with the same two trailing arguments, 16000000 and 4, so only
        /// the name and type vary from line to line.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // Field declarations come first. The AddValue calls below must keep exactly this order
            // and count, so a field inserted here needs its value inserted at the same position
            // below.
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("trader_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Declared as TYPE_RAW because the value supplied for it is the byte array from Pwd,
            // not the Password string.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("trader_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("prod_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("weave_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("arbit_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("futu_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("second_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("entrust_bs", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("futures_direction", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("hedge_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            // The amount is an int field, and the two price fields declared after it are doubles,
            // matching the property types packed into those slots.
            packer.AddField("entrust_amount", T2PackerFieldType.TYPE_INT, 16000000, 4);

            packer.AddField("futu_entrust_price", T2PackerFieldType.TYPE_DOUBLE, 16000000, 4);
            packer.AddField("spring_price", T2PackerFieldType.TYPE_DOUBLE, 16000000, 4);

            packer.AddField("pt_entrust_prop", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("time_condition", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("volume_condition", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("fex_min_volume", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("valid_date", T2PackerFieldType.TYPE_INT, 16000000, 4);
            // The wire name instr_no_str differs from the property name InstructNo. Because
            // pairing is positional, the InstructNo value must stay in the matching slot below.
            packer.AddField("instr_no_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("ptcombi_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);

            packer.AddField("pt_entrust_reference", T2PackerFieldType.TYPE_STRING, 16000000, 4);

            packer.AddField("today_flag", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("manual_order_indicator", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("mifid_algorithm_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("mifid_algorithm_id_type", T2PackerFieldType.TYPE_INT, 16000000, 4);
            // telephone is the last field declared, although TelePhone is declared earlier among
            // the properties, so its value is likewise appended last.
            packer.AddField("telephone", T2PackerFieldType.TYPE_STRING, 16000000, 4);

            // Values start here, one per declared field in declaration order. For example, the 7th
            // value, Pwd, fills the 7th field, password.
            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.BranchNo);
            packer.AddValue(this.TraderAccount);
            packer.AddValue(this.OperatorNo);
            // Reading Pwd here runs the encoding at packing time, so Password must already be set
            // when InitParams is called.
            packer.AddValue(this.Pwd);
            packer.AddValue(this.PasswordType);
            packer.AddValue(this.UserToken);
            packer.AddValue(this.TraderId);
            packer.AddValue(this.ProdAccount);
            packer.AddValue(this.ExchangeType);
            packer.AddValue(this.WeaveType);
            packer.AddValue(this.ArbitCode);
            packer.AddValue(this.FutuCode);
            packer.AddValue(this.SecondCode);
            packer.AddValue(this.EntrustBs);
            packer.AddValue(this.FuturesDirection);
            packer.AddValue(this.HedgeType);
            packer.AddValue(this.EntrustAmount);
            packer.AddValue(this.FutuEntrustPrice);
            packer.AddValue(this.SpringPrice);
            packer.AddValue(this.PtEntrustProp);
            packer.AddValue(this.TimeCondition);
            packer.AddValue(this.VolumeCondition);
            packer.AddValue(this.FexMinVolume);
            packer.AddValue(this.ValidDate);
            // InstructNo fills instr_no_str, the field declared at the same position above.
            packer.AddValue(this.InstructNo);
            packer.AddValue(this.PtcombiNo);
            packer.AddValue(this.PtEntrustReference);
            packer.AddValue(this.TodayFlag);
            packer.AddValue(this.ManualOrderIndicator);
            packer.AddValue(this.MifidAlgorithmId);
            packer.AddValue(this.MifidAlgorithmIdType);
            // TelePhone is the 35th value and matches telephone, the 35th field.
            packer.AddValue(this.TelePhone);
        }

        #endregion
    }
}
