/*
 * Builds the request for function 8020005, which changes a login password. The caller sets the
 * public properties, then InitParams writes them into a T2 packer as one row: it first declares
 * eight fields by name and type, then adds one value per field in the same order. RequestID stays
 * on the object and is never packed. The password is sent only in the encoded form that Pwd
 * produces.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Extend;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 功能号：8020005
    /// 功能描述：修改登录密码
    /// 接口编码：T2RequestMng020005
    /// </summary>
    public class Req8020005 : IApiReq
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
        /// 密码类型0-资金密码1-交易密码3-账户密码5-通讯密码(数量为1)
        /// </summary>
        public char PasswordType { get; set; }

        /// <summary>
        /// 用户密码(数量为1)
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// 用户令牌(数量为1)
        /// </summary>
        public string UserToken { get; set; }

        // 编码后字段
        public byte[] Pwd => Prironor.Api.Ufx.Impl.Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));

        /// <summary>
        /// 执行功能号
        /// </summary>
        public int FunctionID { get { return 8020005; } }

        /// <summary>
        /// 打包参数
        /// </summary>
        /// <param name="packer"></param>
        /// <param name="t2"></param>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // Every field is declared before any value is added, and all of them use the same two
            // trailing arguments.
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            // The password column is raw bytes rather than a string because the value added for it
            // is the byte array from Pwd, not the Password text.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);

            // Values go in exactly the order of the AddField calls above, so adding or moving a
            // field means making the same change in both lists.
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(BranchNo);
            packer.AddValue(OperatorNo);
            packer.AddValue(PasswordType);
            // Reading Pwd runs Tool.PwdString2Byte and then Crypto.EncodeExCSharp on Password at
            // this moment, so a Password set after InitParams returns is not part of this packet.
            packer.AddValue(Pwd);
            packer.AddValue(UserToken);
        }
    }
}
