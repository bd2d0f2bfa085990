/*
 * Collects account, session and quote-identifying fields and writes them into a T2 packer as the
 * body of request 338220. A caller sets the properties and then calls InitParams. InitParams
 * declares fourteen fields and then appends fourteen values in the same order. Pwd turns Password
 * into an encoded byte array at that moment. FunctionID stays fixed at 338220, and RequestID is
 * kept on the object but not packed.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Impl;
namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 证券期货双向报价修改
    /// </summary>
    public class Req338220:IApiReq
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
        /// 期货交易所类别
        /// 长度：6
        /// </summary>
        public string FutuExchType { get; set; }

        /// <summary>
        /// 报价编号
        /// 长度：4
        /// </summary>
        public int QuoteNo { get; set; }

        /// <summary>
        /// 飞创报价确认号
        /// 长度：15
        /// </summary>
        public string ConfirmId { get; set; }

        /// <summary>
        /// 报价申报席位号
        /// 长度：8
        /// </summary>
        public int SessionNo { get; set; }

        /// <summary>
        /// 交易所报价编号
        /// 长度：16
        /// </summary>
        public string QuoteReference { get; set; }
        #endregion

        /// <summary>
        /// 密码处理
        /// </summary>
        public byte[] Pwd
        {
            // Rebuilt on every read from the current Password: Tool.PwdString2Byte turns the
            // string into bytes and Crypto.EncodeExCSharp encodes them, so only the encoded form
            // is added to the packer here.
            get
            {
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
            }
        }

        #region .-------IApiReq成员-------

        /// <summary>
        /// Constant function number for this request, here 338220; the sibling request classes
        /// return their own numbers.
        /// </summary>
        public int FunctionID
        {
            get
            {
                return 338220;
            }
        }

        /// <summary>
        /// Set the properties before this call, because each AddValue reads them now; an unset int
        /// goes in as 0 and an unset char as '\0'.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // All fields are declared first, each with the same two trailing arguments; the values
            // follow only after the fourteenth declaration.
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("client_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Declared TYPE_RAW rather than TYPE_STRING because its value is the byte array from
            // Pwd, not the Password string.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("futu_exch_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("quote_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("confirm_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("session_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("quote_reference", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // AddValue takes no field name, so each value lands in the field at the same position:
            // OpBranchNo is value 1 for op_branch_no, and Pwd at position 7 matches password, the
            // seventh field. Inserting or moving a field without doing the same here shifts every
            // later value.
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(BranchNo);
            packer.AddValue(ClientId);
            packer.AddValue(FundAccount);
            // Reads Pwd, which encodes Password at this moment.
            packer.AddValue(Pwd);
            packer.AddValue(PasswordType);
            packer.AddValue(UserToken);
            packer.AddValue(FutuExchType);
            packer.AddValue(QuoteNo);
            packer.AddValue(ConfirmId);
            packer.AddValue(SessionNo);
            packer.AddValue(QuoteReference);
        }
        #endregion
    } 
}
