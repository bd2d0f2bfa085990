/*
 * Builds the request for function 8021000, the maximum order quantity query. InitParams declares
 * eight typed fields on the packer, then adds a value for each in the same order. Only the
 * operator and password header is sent, with no instrument or account fields, and RequestID is not
 * packed.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Extend;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 功能号：8021000
    /// 功能描述：最大可下单数（买入、卖出、债券买入、债券卖出）
    /// 接口编码：T2RequestMng021000
    /// </summary>
    public class Req8021000 : IApiReq
    {
        /// <summary>
        /// 请求编号(非组包内容)
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 操作分支机构(数量为1)
        /// </summary>
        public int OpBranchNo { get; set; }

        /// <summary>
        /// 操作台类型0-控台用户1-网上交易2-WEB交易(数量为1)
        /// </summary>
        public char OpEntrustWay { get; set; }

        /// <summary>
        /// 操作站点(数量为1)
        /// </summary>
        public string OpStation { get; set; }

        /// <summary>
        /// 操作分支机构(数量为1)
        /// </summary>
        public int BranchNo { get; set; }

        /// <summary>
        /// 操作员代码(数量为1)
        /// </summary>
        public string OperatorNo { get; set; }

        /// <summary>
        /// 密码(数量为1)
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// 密码类型(数量为1)
        /// </summary>
        public char PasswordType { get; set; }

        /// <summary>
        /// 用户令牌(数量为1)
        /// </summary>
        public string UserToken { get; set; }

        // 编码后字段
        public byte[] Pwd => Prironor.Api.Ufx.Impl.Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));

        /// <summary>
        /// 执行功能号
        /// </summary>
        public int FunctionID { get { return 8021000; } }

        /// <summary>
        /// 打包参数
        /// </summary>
        /// <param name="packer"></param>
        /// <param name="t2"></param>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Here password is declared before password_type, the reverse of the other requests
            // shown, and the values below follow that same order.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);

            // Each value lines up by position with the declaration list above.
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(BranchNo);
            packer.AddValue(OperatorNo);
            // Pwd, the encoded byte array from Password, goes into the raw password field, and the
            // value order keeps it ahead of PasswordType.
            packer.AddValue(Pwd);
            // PasswordType is a char and goes out as '\0' if never set.
            packer.AddValue(PasswordType);
            packer.AddValue(UserToken);
        }
    }
}
