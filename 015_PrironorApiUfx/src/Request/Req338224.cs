/*
 * Collects account, session and order fields and writes them into a T2 packer as the body of
 * request 338224. The caller fills the properties and then calls InitParams. InitParams declares
 * nineteen fields and afterwards appends nineteen values in matching order. Password is sent only
 * through Pwd, which encodes it into bytes when read, and RequestID stays on the object without
 * being packed.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.T2Conn;
namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// Implements IApiReq with FunctionID and InitParams; the other members are plain settable
    /// properties plus the derived Pwd.
    /// </summary>
    public class Req338224:IApiReq
    {
        #region -----接口参数-----
        /// <summary>
        /// Request ID：用于响应返回值的匹配
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 操作分支机构
        /// 长度：4
        /// </summary>
        public int OpBranchNo { get; set; }

        /// <summary>
        /// 委托方式
        /// 长度：1
        /// </summary>
        public char OpEntrustWay { get; set; }

        /// <summary>
        /// 站点地址
        /// 长度：32
        /// </summary>
        public string OpStation { get; set; }

        /// <summary>
        /// 分支机构
        /// 长度：4
        /// </summary>
        public int BranchNo { get; set; }

        /// <summary>
        /// 股东代码
        /// 长度：11
        /// </summary>
        public string ClientId { get; set; }

        /// <summary>
        /// 资金账号[过程]
        /// 长度：23
        /// </summary>
        public string FundAccount { get; set; }

        /// <summary>
        /// 资金密码
        /// 长度：32
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// 密码类别
        /// 长度：1
        /// </summary>
        public char PasswordType { get; set; }

        /// <summary>
        /// 前台会话标识[过程]
        /// 长度：64
        /// </summary>
        public string UserToken { get; set; }

        /// <summary>
        /// 期货账号[过程]
        /// 长度：20
        /// </summary>
        public string FuturesAccount { get; set; }

        /// <summary>
        /// 交易所类别
        /// 长度：6
        /// </summary>
        public string FutuExchType { get; set; }

        /// <summary>
        /// 买卖标志
        /// 长度：1
        /// </summary>
        public char EntrustBs { get; set; }

        /// <summary>
        /// 投机套保标识
        /// 长度：1
        /// </summary>
        public char HedgeType { get; set; }

        /// <summary>
        /// 备兑标志
        /// 长度：1
        /// </summary>
        public char SecondHedgeType { get; set; }

        /// <summary>
        /// 开平标志
        /// 长度：1
        /// </summary>
        public char Combdirection { get; set; }

        /// <summary>
        /// 委托数量
        /// 长度：4
        /// </summary>
        public int EntrustAmount { get; set; }

        /// <summary>
        /// 套利代码
        /// 长度：11
        /// 13 ETF组合取消代码
        /// 07 普通数量报价取消代码
        /// 06 数量套利报价取消代码
        /// 23 行权非组合代码
        /// 06 行权组合代码
        /// 13 组合行权取消代码
        /// 18 标的证券组合代码
        /// 18 标的证券组合取消代码
        /// 07 非组合卖出数量确认代码
        /// 08 组合卖出数量确认代码
        /// 06 非组合小额快速平仓代码
        /// 04 组合小额快速平仓代码
        /// 07 非组合增发代码
        /// 08 组合增发代码
        /// </summary>
        public string ArbitCode { get; set; }

        /// <summary>
        /// 委托代码
        /// 长度：12
        /// </summary>
        public string EntrustOccasion { get; set; }

        /// <summary>
        /// 用于证监会的委托编号　32　
        /// </summary>
        public string EntrustReference { get; set; }
        #endregion


        /// <summary>
        /// 密码处理
        /// </summary>
        public byte[] Pwd
        {
            // Recomputed on each access from Password, so a change to Password shows up in the
            // next InitParams call.
            get
            {
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
            }
        }

        #region .-------IApiReq成员-------

        /// <summary>
        /// The same value, 338224, for every instance.
        /// </summary>
        public int FunctionID
        {
            get {
                return 338224; 
            }
        }

        /// <summary>
        /// Reads every property once, at call time, so they need to be set beforehand. Char
        /// properties such as EntrustBs, HedgeType and Combdirection go in as single characters and
        /// carry '\0' if left unset.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // All nineteen declarations come before the first AddValue, and their order fixes
            // which value belongs to which field.
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("client_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // TYPE_RAW because the matching value is the encoded byte array from Pwd.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // futures_account and futu_exch_type sit between user_token and the order fields, at
            // positions 10 and 11; the values below follow the same order.
            packer.AddField("futures_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("futu_exch_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("entrust_bs", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("hedge_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("second_hedge_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("combdirection", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("entrust_amount", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("arbit_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("entrust_occasion", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("entrust_reference", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Values carry no field names and pair with fields by position: value 1 (OpBranchNo)
            // fills op_branch_no, value 7 (Pwd) fills password, and value 19 (EntrustReference)
            // fills entrust_reference. Adding a field means adding its value at the same index.
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(BranchNo);
            packer.AddValue(ClientId);
            packer.AddValue(FundAccount);
            // Encodes Password here via Pwd.
            packer.AddValue(Pwd);
            packer.AddValue(PasswordType);
            packer.AddValue(UserToken);
            packer.AddValue(FuturesAccount);
            packer.AddValue(FutuExchType);
            packer.AddValue(EntrustBs);
            packer.AddValue(HedgeType);
            packer.AddValue(SecondHedgeType);
            // Combdirection is value 15, pairing with combdirection, the fifteenth field.
            packer.AddValue(Combdirection);
            packer.AddValue(EntrustAmount);
            packer.AddValue(ArbitCode);
            packer.AddValue(EntrustOccasion);
            packer.AddValue(EntrustReference);
        }
        #endregion
    }
}
