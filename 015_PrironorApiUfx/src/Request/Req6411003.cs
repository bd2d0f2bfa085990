/*
 * Describes the cancellation of a futures order for function 6411003 and writes it into a T2
 * packer. InitParams declares twelve fields, then appends twelve values in the same order. After
 * the operator, account and password fields, the order to cancel is identified by EntrustNo and
 * ExchangeType. Password must be set before packing, since Pwd encodes it when read.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
    //期货委托撤单
    public class Req6411003:IApiReq
    {
        /// <summary>
        /// No setup is done here, so unassigned properties are packed as their type defaults; an
        /// unset EntrustNo goes out as 0.
        /// </summary>
        public Req6411003()
		{
        }

        public int FunctionID { get { return 6411003; } }

        /// <summary>
        /// Schema first, values second, in one shared order. A field moved in one list must move in
        /// the other, or values end up under the wrong names.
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
            // Declared as TYPE_RAW because the value is the encoded byte array from Pwd.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // entrust_no takes the int EntrustNo, the number of the order being cancelled.
            packer.AddField("entrust_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddValue( OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(PtinvestAccount);
            packer.AddValue(BranchNo);
            packer.AddValue(TradeUnit);
            packer.AddValue(OperatorNo);
            // Pwd is recomputed from Password at this point, through PwdString2Byte and
            // Crypto.EncodeExCSharp.
            packer.AddValue(Pwd);
            packer.AddValue(PasswordType);
            packer.AddValue(UserToken);
            packer.AddValue(EntrustNo);
            packer.AddValue(ExchangeType);
        }
        /// <summary>
        /// Set by the caller; it is not part of the packed body.
        /// </summary>
        public int RequestID { get; set; }

        /* 操作营业部代码 */
        public int OpBranchNo{ get;set;}

        /* 委托方式 */
        public char OpEntrustWay{ get;set;}

        /* 操作站点 */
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

        /* 委托序号 */
        public int EntrustNo{ get;set;}

        /* 交易所类型 */
        public string ExchangeType{ get;set;}

        /* 委托日批次号 */
        public string ConfirmId{ get;set;}

        /* 会话序号 */
        public int SessionNo{ get;set;}

        /* 委托发起方 */
        public string EntrustOccasion{ get;set;}

        /* 柜台委托号 */
        public string EntrustReference{ get;set;}

        /* 交易密码 */
        public string Password{ get;set;}

        /* 交易密码,满足T2标准要求 */
        public byte[] Pwd{ get{ return Crypto.EncodeExCSharp(Password.PwdString2Byte()); }}
    }
}
