/*
 * Builds request 8105005 for a T2 packer. Its twenty-three fields match those of 8105002 from
 * op_branch_no through futu_entrust_price, minus entrust_amount. It therefore carries the shared
 * account prefix, the weave, arbit, futu and second codes, the three char flags and a single
 * price. It has no quantity or condition fields. The caller fills the properties and then calls
 * InitParams, which declares all fields and then appends the values in the same order. The
 * password leaves only as the encoded bytes from Pwd.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Extend;

namespace Prironor.Api.Ufx.Request
{
    public class Req8105005 : T2Conn.IApiReq
    {
        public int RequestID { get; set; }
        public int OpBranchNo { get; set; }
        public char OpEntrustWay { get; set; }
        public string OpStation { get; set; }
        public int BranchNo { get; set; }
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
        /// <summary>
        /// A char for weave_type, which is declared TYPE_CHAR, packed sixteenth, right after
        /// ExchangeType.
        /// </summary>
        public char WeaveType { get; set; }
        public string ArbitCode { get; set; }
        public string FutuCode { get; set; }
        public string SecondCode { get; set; }
        public char EntrustBs { get; set; }
        public char FuturesDirection { get; set; }
        public char HedgeType { get; set; }
        /// <summary>
        /// The only numeric order value here: a double under futu_entrust_price, the last field,
        /// which is declared TYPE_DOUBLE.
        /// </summary>
        public double FutuEntrustPrice { get; set; }

        /// <summary>
        /// Built again on every read: Tool.PwdString2Byte converts Password, and
        /// Crypto.EncodeExCSharp encodes the result.
        /// </summary>
        public byte[] Pwd
        {
            get
            {
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
            }
        }

        /// <summary>
        /// A fixed 8105005 for every instance, in line with the class name.
        /// </summary>
        public int FunctionID
        {
            get
            {
                return 8105005;
            }
        }

        /// <summary>
        /// All twenty-three AddField calls precede the values, so the layout is complete before
        /// packing begins.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // Every field passes 16000000 and 4 after its type, as in the other requests.
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("trade_unit", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // TYPE_RAW suits the byte array that Pwd supplies as the seventh value.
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
            packer.AddField("futu_entrust_price", T2PackerFieldType.TYPE_DOUBLE, 16000000, 4);
            // Values carry no names and attach by order: the nineteenth, FutuCode, fills
            // futu_code, the nineteenth declaration, between arbit_code and second_code.
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(BranchNo);
            packer.AddValue(TradeUnit);
            packer.AddValue(OperatorNo);
            // The encoding runs here, so it uses the Password held when InitParams is called.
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
            // HedgeType is followed directly by FutuEntrustPrice, because hedge_type is followed
            // directly by futu_entrust_price in the declarations above.
            packer.AddValue(HedgeType);
            packer.AddValue(FutuEntrustPrice);
        }
    }
}
