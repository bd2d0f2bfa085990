/*
 * Builds the request for function 369802. It carries the same operator identity and credential
 * fields as the menu request 369801, plus one menu code. InitParams declares nine fields on the
 * packer and then adds nine values in the same order. The password goes out as encoded bytes from
 * Pwd, not as the Password text.
 */
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// This class has no summary of its own; its function number is defined only by FunctionID
    /// below.
    /// </summary>
    public class Req369802 : IApiReq
    {
        /// <summary>
        /// 功能编号
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 操作分支机构
        /// </summary>
		public int OpBranchNo { get; set; }

        /// <summary>
        /// 委托方式
        /// </summary>
		public char OpEntrustWay { get; set; }

        /// <summary>
        /// 站点地址
        /// </summary>
        public string OpStation { get; set; }

        /// <summary>
        /// 分支机构
        /// </summary>
		public int BranchNo { get; set; }

        /// <summary>
        /// 操作员号
        /// </summary>
        public string OperatorNo { get; set; }

        /// <summary>
        /// 操作员密码
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// 操作员密码类型
        /// </summary>
        public char PasswordType { get; set; }

        /// <summary>
        /// 操作员令牌
        /// </summary>
        public string UserToken { get; set; }

        /// <summary>
        /// 菜单编号
        /// </summary>
        public string ModelCode { get; set; }

        /// <summary>
        /// 密码
        /// </summary>
        public byte[] Pwd
        {
            get
            {
                // Encodes Password afresh on each read, through PwdString2Byte and then
                // EncodeExCSharp, so the bytes always match the current Password.
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
            }
        }

        #region IApiReq 成员
        /// <summary>
        /// 功能编号
        /// </summary>
        public int FunctionID
        {
            // A fixed number that identifies this request type whatever RequestID holds.
            get { return 369802; }
        }

        /// <summary>
        /// 初始化参数
        /// </summary>
        /// <param name="packer">打包器</param>
        /// <param name="t2">t2</param>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // The first eight declarations form the operator header, in the same layout as 369801.
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // A raw field, because its value is the encoded byte array from Pwd.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // model_code is the only field after the operator header. It is declared last, so its
            // value must also be added last.
            packer.AddField("model_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);

            // Values pair with fields purely by position: the nth AddValue fills the nth AddField.
            // This order must therefore mirror the declarations above.
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(BranchNo);
            packer.AddValue(OperatorNo);
            // Supplies the encoded password bytes for the raw password field.
            packer.AddValue(Pwd);
            packer.AddValue(PasswordType);
            packer.AddValue(UserToken);
            // The ninth and last value, matching model_code.
            packer.AddValue(ModelCode);
        }
        #endregion
    }
}
