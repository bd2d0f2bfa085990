/*
 * Request for function 8021010 that packs one row describing an instruction. The row holds login
 * fields, the product and trader accounts, contract codes, single-character side and type flags,
 * quantity and price as doubles, order conditions and a remark. The caller sets the properties,
 * then InitParams writes twenty-five field declarations followed by twenty-five values in the same
 * order. The password goes out as encoded raw bytes taken from Pwd, not as the Password text.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;
namespace Prironor.Api.Ufx.Request.VELMENIA
{
    public class Req8021010 : IApiReq
    {
        public int RequestID
        {
            get;
            set;
        }
        public int OpBranchNo
        {
            get;
            set;
        }
        public char OpEntrustWay
        {
            get;
            set;
        }
        public string OpStation
        {
            get;
            set;
        }
        public int BranchNo
        {
            get;
            set;
        }
        public string InstrDirectoperId
        {
            get;
            set;
        }
        public string TradeOper
        {
            get;
            set;
        }
        public string Password
        {
            get;
            set;
        }
        public char PasswordType
        {
            get;
            set;
        }
        public string UserToken
        {
            get;
            set;
        }
        public string ProdAccount
        {
            get;
            set;
        }
        public string PtcombiNo
        {
            get;
            set;
        }
        public string TraderAccount
        {
            get;
            set;
        }
        public string ExchangeType
        {
            get;
            set;
        }
        public string MoneyType
        {
            get;
            set;
        }
        public string FutucodeType
        {
            get;
            set;
        }
        public string FutuCode
        {
            get;
            set;
        }
        /// <summary>
        /// WeaveType, HedgeType, EntrustBs and FuturesDirection are single chars sent as TYPE_CHAR.
        /// One left unset goes out as '\0', the default char.
        /// </summary>
        public char WeaveType
        {
            get;
            set;
        }
        public char HedgeType
        {
            get;
            set;
        }
        public char EntrustBs
        {
            get;
            set;
        }
        public char FuturesDirection
        {
            get;
            set;
        }
        /// <summary>
        /// InstrAmount and FutuEntrustPrice stay doubles and are declared TYPE_DOUBLE, so this
        /// class does no rounding or scaling; 2.5 is appended as 2.5.
        /// </summary>
        public double InstrAmount
        {
            get;
            set;
        }
        public double FutuEntrustPrice
        {
            get;
            set;
        }
        public char PriceType
        {
            get;
            set;
        }
        /// <summary>
        /// PriceType and TimeCondition are also single chars and default to '\0' if not set.
        /// </summary>
        public char TimeCondition
        {
            get;
            set;
        }
        public string Remark
        {
            get;
            set;
        }
        /// <summary>
        /// Recomputed on every read from Password via Tool.PwdString2Byte and
        /// Crypto.EncodeExCSharp, so changing Password after construction still takes effect in
        /// InitParams.
        /// </summary>
        public byte[] Pwd
        {
            get
            {
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(this.Password));
            }
        }
        /// <summary>
        /// Fixed function number with no setter.
        /// </summary>
        public int FunctionID
        {
            get
            {
                return 8021010;
            }
        }
        /// <summary>
        /// Declarations and values pair up by position across all twenty-five entries. Adding,
        /// removing or moving a field means making the same change in the AddValue sequence. The t2
        /// argument is not read.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("instr_directoper_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("trade_oper", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Declared TYPE_RAW because its value is the byte array from Pwd.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("prod_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("ptcombi_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("trader_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("money_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("futucode_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("futu_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("weave_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("hedge_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("entrust_bs", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("futures_direction", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("instr_amount", T2PackerFieldType.TYPE_DOUBLE, 16000000, 4);
            packer.AddField("futu_entrust_price", T2PackerFieldType.TYPE_DOUBLE, 16000000, 4);
            packer.AddField("price_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("time_condition", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("remark", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Values follow the declaration order exactly. For example, the seventh value is Pwd,
            // matching the seventh field, password.
            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.BranchNo);
            packer.AddValue(this.InstrDirectoperId);
            packer.AddValue(this.TradeOper);
            // The encoded bytes are fetched here, one encoding per InitParams call.
            packer.AddValue(this.Pwd);
            packer.AddValue(this.PasswordType);
            packer.AddValue(this.UserToken);
            packer.AddValue(this.ProdAccount);
            packer.AddValue(this.PtcombiNo);
            packer.AddValue(this.TraderAccount);
            packer.AddValue(this.ExchangeType);
            packer.AddValue(this.MoneyType);
            packer.AddValue(this.FutucodeType);
            packer.AddValue(this.FutuCode);
            packer.AddValue(this.WeaveType);
            packer.AddValue(this.HedgeType);
            packer.AddValue(this.EntrustBs);
            packer.AddValue(this.FuturesDirection);
            // Quantity and price are appended as doubles, in the same positions as instr_amount
            // and futu_entrust_price.
            packer.AddValue(this.InstrAmount);
            packer.AddValue(this.FutuEntrustPrice);
            packer.AddValue(this.PriceType);
            packer.AddValue(this.TimeCondition);
            // Remark comes last, matching the last declared field. An unset string property is
            // null here and is handed to AddValue as is.
            packer.AddValue(this.Remark);
        }
    }
}
