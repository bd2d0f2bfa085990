/*
 * Builds request 8105002, which has the longest layout of these requests: thirty-four fields. The
 * caller fills the properties and then calls InitParams. InitParams declares every field with
 * AddField and then appends one value per field in the same order. The first fifteen fields, from
 * op_branch_no through exchange_type, follow the same sequence as requests 8105003 and 8105005.
 * They are followed by the weave, arbit and second-code fields, a quantity, two prices and several
 * condition and reference fields. FunctionID supplies the number 8105002, and Pwd supplies the
 * encoded password bytes.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Extend;

namespace Prironor.Api.Ufx.Request
{
    public class Req8105002 : T2Conn.IApiReq
    {
        /// <summary>
        /// Not packed by InitParams; only the thirty-four properties passed to AddValue reach the
        /// packer.
        /// </summary>
        public int RequestID { get; set; }
        public int OpBranchNo { get; set; }
        public char OpEntrustWay { get; set; }
        public string OpStation { get; set; }
        public int BranchNo { get; set; }
        /// <summary>
        /// Goes out under trade_unit, the fifth declared field, as the fifth value added.
        /// </summary>
        public string TradeUnit { get; set; }
        public string OperatorNo { get; set; }
        public string Password { get; set; }
        public char PasswordType { get; set; }
        public string UserToken { get; set; }
        public string TraderId { get; set; }
        public string ProdAccount { get; set; }
        public string BrokerId { get; set; }
        public char AccessPlatType { get; set; }
        public string FundAccount { get; set; }
        public string ExchangeType { get; set; }
        public char WeaveType { get; set; }
        public string ArbitCode { get; set; }
        public string FutuCode { get; set; }
        public string SecondCode { get; set; }
        public char EntrustBs { get; set; }
        public char FuturesDirection { get; set; }
        public char HedgeType { get; set; }
        /// <summary>
        /// An int packed under entrust_amount, which is declared TYPE_INT; request 8105005 has no
        /// such field, and that is the only difference between its first twenty-three fields and
        /// the first twenty-four here.
        /// </summary>
        public int EntrustAmount { get; set; }
        public double FutuEntrustPrice { get; set; }
        public double SpringPrice { get; set; }
        /// <summary>
        /// A string, unlike the char condition fields after it, because pt_entrust_prop is declared
        /// TYPE_STRING.
        /// </summary>
        public string PtEntrustProp { get; set; }
        public char TimeCondition { get; set; }
        public char VolumeCondition { get; set; }
        public int FexMinVolume { get; set; }
        public int ValidDate { get; set; }
        /// <summary>
        /// Packed under the wire name instr_no_str, not a name formed from the property, so
        /// renaming this property leaves the packed field name unchanged.
        /// </summary>
        public string InstructNo { get; set; }
        public string PtcombiNo { get; set; }
        public string PtEntrustReference { get; set; }
        public char TodayFlag { get; set; }

        /// <summary>
        /// Recomputed on every read from Password via Tool.PwdString2Byte and then
        /// Crypto.EncodeExCSharp; the packer receives only these bytes.
        /// </summary>
        public byte[] Pwd
        {
            get
            {
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
            }
        }

        /// <summary>
        /// A constant that matches the class name, reported by every instance.
        /// </summary>
        public int FunctionID
        {
            get
            {
                return 8105002;
            }
        }

        /// <summary>
        /// All thirty-four AddField calls come before any AddValue call, and the values must then
        /// arrive in exactly the declared order.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // Each declaration repeats 16000000 and 4 after the type; only the name and type vary.
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("trade_unit", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // TYPE_RAW matches the byte array from Pwd that is added as the seventh value.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("trader_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("prod_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("broker_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("access_plat_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("weave_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("arbit_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("futu_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("second_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("entrust_bs", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("futures_direction", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("hedge_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("entrust_amount", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("futu_entrust_price", T2PackerFieldType.TYPE_DOUBLE, 16000000, 4);
            packer.AddField("spring_price", T2PackerFieldType.TYPE_DOUBLE, 16000000, 4);
            packer.AddField("pt_entrust_prop", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("time_condition", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("volume_condition", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("fex_min_volume", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("valid_date", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("instr_no_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("ptcombi_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("pt_entrust_reference", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("today_flag", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            // Values bind by position only: the twenty-third AddValue (EntrustAmount) fills the
            // twenty-third field, entrust_amount, so adding a field means inserting its AddField
            // and its AddValue at the same index.
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(BranchNo);
            packer.AddValue(TradeUnit);
            packer.AddValue(OperatorNo);
            // Reading Pwd here means the encoding uses whatever Password holds when InitParams
            // runs.
            packer.AddValue(Pwd);
            packer.AddValue(PasswordType);
            packer.AddValue(UserToken);
            packer.AddValue(TraderId);
            packer.AddValue(ProdAccount);
            packer.AddValue(BrokerId);
            packer.AddValue(AccessPlatType);
            packer.AddValue(FundAccount);
            packer.AddValue(ExchangeType);
            packer.AddValue(WeaveType);
            packer.AddValue(ArbitCode);
            packer.AddValue(FutuCode);
            packer.AddValue(SecondCode);
            packer.AddValue(EntrustBs);
            packer.AddValue(FuturesDirection);
            packer.AddValue(HedgeType);
            // Sits between HedgeType and FutuEntrustPrice, mirroring the declaration order
            // hedge_type, entrust_amount, futu_entrust_price.
            packer.AddValue(EntrustAmount);
            packer.AddValue(FutuEntrustPrice);
            packer.AddValue(SpringPrice);
            packer.AddValue(PtEntrustProp);
            packer.AddValue(TimeCondition);
            packer.AddValue(VolumeCondition);
            packer.AddValue(FexMinVolume);
            packer.AddValue(ValidDate);
            // The thirty-first value, so it lands in instr_no_str, the thirty-first declared
            // field.
            packer.AddValue(InstructNo);
            packer.AddValue(PtcombiNo);
            packer.AddValue(PtEntrustReference);
            // The thirty-fourth and last value fills today_flag, a TYPE_CHAR field, which matches
            // the char TodayFlag.
            packer.AddValue(TodayFlag);
        }
    }
}
