/*
 * Builds request 8105001 for a T2 packer. The caller fills the public properties and then calls
 * InitParams. InitParams first declares twenty named, typed fields and then appends twenty values
 * in the same order. FunctionID tells the connection layer which function number the packed fields
 * belong to. The password only enters the packet as the encoded bytes from Pwd, which are computed
 * again every time the property is read.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Extend;

namespace Prironor.Api.Ufx.Request
{
    public class Req8105001 : T2Conn.IApiReq
    {
        /// <summary>
        /// RequestID is not among the values InitParams packs, so it stays outside the field list
        /// sent for function 8105001.
        /// </summary>
        public int RequestID { get; set; }
        public int OpBranchNo { get; set; }
        public char OpEntrustWay { get; set; }
        public string OpStation { get; set; }
        public int BranchNo { get; set; }
        public string TradeID { get; set; }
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
        public string FutuCode { get; set; }
        public char EntrustBs { get; set; }
        public char FuturesDirection { get; set; }
        public char HedgeType { get; set; }
        public double FutuEntrustPrice { get; set; }

        /// <summary>
        /// Turns Password into bytes with Tool.PwdString2Byte and passes them to
        /// Crypto.EncodeExCSharp; nothing is cached, so every read reflects the current Password.
        /// </summary>
        public byte[] Pwd
        {
            get
            {
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
            }
        }

        /// <summary>
        /// A constant that matches the class name; every instance reports 8105001 however its
        /// properties are set.
        /// </summary>
        public int FunctionID
        {
            get
            {
                return 8105001;
            }
        }

        /// <summary>
        /// All AddField calls come before any AddValue call, so the packer knows the full column
        /// layout before the first value arrives.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // Every declaration passes the same 16000000 and 4 after its type; only the name and
            // type differ from field to field.
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("trade_unit", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Declared TYPE_RAW rather than TYPE_STRING because the seventh value added is the
            // byte array from Pwd, not the Password string.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("trader_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("prod_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("broker_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("access_plat_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("trader_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("futu_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("entrust_bs", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("futures_direction", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("hedge_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("futu_entrust_price", T2PackerFieldType.TYPE_DOUBLE, 16000000, 4);
            // AddValue takes no field name, so values pair with fields by position; the first
            // value, OpBranchNo, fills op_branch_no, and inserting or removing a value here
            // without the matching AddField shifts every later pairing.
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(BranchNo);
            packer.AddValue(TradeID);
            packer.AddValue(OperatorNo);
            // Reading Pwd here runs the encoding at packing time, so a Password changed after
            // construction but before InitParams is still picked up.
            packer.AddValue(Pwd);
            packer.AddValue(PasswordType);
            packer.AddValue(UserToken);
            packer.AddValue(TraderId);
            packer.AddValue(ProdAccount);
            packer.AddValue(BrokerId);
            packer.AddValue(AccessPlatType);
            packer.AddValue(FundAccount);
            packer.AddValue(ExchangeType);
            packer.AddValue(FutuCode);
            packer.AddValue(EntrustBs);
            packer.AddValue(FuturesDirection);
            packer.AddValue(HedgeType);
            // The twentieth value, a double, fills the last declared field, futu_entrust_price,
            // which is TYPE_DOUBLE; each value's C# type follows the type of the field at its
            // position.
            packer.AddValue(FutuEntrustPrice);
        }
    }
}
