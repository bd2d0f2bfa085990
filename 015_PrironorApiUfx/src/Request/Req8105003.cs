/*
 * Builds request 8105003 for a T2 packer. It uses twenty-one fields: the fifteen-field prefix
 * shared with 8105002 and 8105005, from op_branch_no through exchange_type, followed by six fields
 * that identify an earlier entrust. Those six fields are an int number, a reference string, a
 * session number, a withdraw reference, a confirm id and an init date. As in the other requests,
 * InitParams declares every field first and then appends the values in the same order. The
 * password goes out only as the encoded bytes from Pwd.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Extend;

namespace Prironor.Api.Ufx.Request
{
    public class Req8105003 : T2Conn.IApiReq
    {
        /// <summary>
        /// Not one of the values InitParams writes.
        /// </summary>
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
        /// An int packed under entrust_no, which is declared TYPE_INT, as the sixteenth value,
        /// right after the shared prefix ends with ExchangeType.
        /// </summary>
        public int EntrustNo { get; set; }
        public string PtEntrustReference { get; set; }
        /// <summary>
        /// An int under pt_session_no, which is declared TYPE_INT, placed between the two reference
        /// strings, as in the declarations.
        /// </summary>
        public int PtSessionNo { get; set; }
        public string WithdrawReference { get; set; }
        public string ConfirmId { get; set; }
        /// <summary>
        /// An int under init_date, the twenty-first and last field, which is declared TYPE_INT.
        /// </summary>
        public int InitDate { get; set; }

        /// <summary>
        /// Recomputed on each read from Password through Tool.PwdString2Byte and
        /// Crypto.EncodeExCSharp.
        /// </summary>
        public byte[] Pwd
        {
            get
            {
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
            }
        }

        /// <summary>
        /// A constant 8105003 for every instance, in line with the class name.
        /// </summary>
        public int FunctionID
        {
            get
            {
                return 8105003;
            }
        }

        /// <summary>
        /// All twenty-one declarations precede the values, and each AddValue fills the field at the
        /// same position in the declaration list.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("trade_unit", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // The password field is TYPE_RAW because the seventh value added is Pwd's byte array.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("trader_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("prod_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("broker_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("access_plat_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("entrust_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("pt_entrust_reference", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("pt_session_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("withdraw_reference", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("confirm_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("init_date", T2PackerFieldType.TYPE_INT, 16000000, 4);
            // The positions must match the declarations one for one: for example, the eighteenth
            // value, PtSessionNo, must meet the eighteenth declaration, pt_session_no, and
            // swapping it with PtEntrustReference would put an int into a string field.
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(BranchNo);
            packer.AddValue(TradeUnit);
            packer.AddValue(OperatorNo);
            // Reading Pwd here encodes the Password value current at packing time.
            packer.AddValue(Pwd);
            packer.AddValue(PasswordType);
            packer.AddValue(UserToken);
            packer.AddValue(TraderId);
            packer.AddValue(ProdAccount);
            packer.AddValue(BrokerId);
            packer.AddValue(AccessPlatType);
            packer.AddValue(FundAccount);
            packer.AddValue(ExchangeType);
            packer.AddValue(EntrustNo);
            packer.AddValue(PtEntrustReference);
            packer.AddValue(PtSessionNo);
            packer.AddValue(WithdrawReference);
            packer.AddValue(ConfirmId);
            packer.AddValue(InitDate);
        }
    }
}
