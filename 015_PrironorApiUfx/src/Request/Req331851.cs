/*
 * Packs the request for function 331851 into nine typed fields: user token, operator branch,
 * entrust way and station, the client's branch, client id and fund account, the encoded password,
 * and the password-type flag. The caller fills the properties. InitParams then declares the nine
 * fields on the given packer and appends nine values in the same order. Pwd is the only derived
 * member: it produces encoded bytes from Password whenever it is read, and it is what goes into
 * the raw password field.
 */
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Impl;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 修改密码,不用登录
    /// </summary>
    public class Req331851 : IApiReq
    {
        #region ========请求UFX的请求及返回值=========

        /// <summary>
        /// 为了简化起见，调此接口前要先登录。JAVA/VB调用传NULL。
        /// </summary>
        public string UserToken { get; set; }

        /// <summary>
        /// 发起方操作方的机构代码
        /// </summary>
        public int OpBranchNo { get; set; }

        /// <summary>
        /// 0-柜台 1-网上交易 2-自助终端 3-手机交易 5-集中交易终端 6-大宗交易 9-其它
        /// </summary>
        public char OpEntrustWay { get; set; }

        /// <summary>
        /// 操作节点
        /// </summary>
        public string OpStation { get; set; }

        /// <summary>
        /// 客户所在机构代码
        /// </summary>
        public int BranchNo { get; set; }

        /// <summary>
        /// 客户代码
        /// </summary>
        public string ClientId { get; set; }

        /// <summary>
        /// 资金帐号
        /// </summary>
        public string FundAccount { get; set; }

        /// <summary>
        /// 交易密码
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// C# 暂不支持
        /// </summary>
        public byte[] Pwd { get { return Crypto.EncodeExCSharp(Tool.PwdString2Byte(this.Password)); } }

        /// <summary>
        /// 0-加密码 1-不加密码
        /// </summary>
        public char PasswordType { get; set; }

        #endregion

        /// <summary>
        /// 请求序号
        /// </summary>
        public int RequestID { get; set; }


        #region ================获取功能号及打包========================

        /// <summary>
        /// 功能号
        /// </summary>
        public int FunctionID
        {
            get
            {
                return 331851;
            }
        }

        /// <summary>
        /// 初始化
        /// 
        /// 在调用 RequestObj(ReqObj reqObj)方法时将调用该方法进行请求打包
        /// </summary>
        /// <param name="packer"></param>
        /// <param name="t2"></param>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // Checked only when MyAssert.Debug is set; without it a null packer is first touched
            // by AddField below and throws a NullReferenceException there.
            if (MyAssert.Debug)
                MyAssert.Assert(packer != null, ExceptMsg.XmlPackerError);

            // All declarations share the maximum-width and default-precision constants, so only
            // name and type vary from field to field.
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING,
                 (int)T2PackerFieldDataDefine.FIELD_MAX_PRECISION,
                 (int)T2PackerFieldDataDefine.FIELD_PRECISION_DEFAULT);

            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT,
                 (int)T2PackerFieldDataDefine.FIELD_MAX_PRECISION,
                 (int)T2PackerFieldDataDefine.FIELD_PRECISION_DEFAULT);

            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR,
                 (int)T2PackerFieldDataDefine.FIELD_MAX_PRECISION,
                 (int)T2PackerFieldDataDefine.FIELD_PRECISION_DEFAULT);

            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING,
                 (int)T2PackerFieldDataDefine.FIELD_MAX_PRECISION,
                 (int)T2PackerFieldDataDefine.FIELD_PRECISION_DEFAULT);

            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT,
                 (int)T2PackerFieldDataDefine.FIELD_MAX_PRECISION,
                 (int)T2PackerFieldDataDefine.FIELD_PRECISION_DEFAULT);

            packer.AddField("client_id", T2PackerFieldType.TYPE_STRING,
                 (int)T2PackerFieldDataDefine.FIELD_MAX_PRECISION,
                 (int)T2PackerFieldDataDefine.FIELD_PRECISION_DEFAULT);

            packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING,
                 (int)T2PackerFieldDataDefine.FIELD_MAX_PRECISION,
                 (int)T2PackerFieldDataDefine.FIELD_PRECISION_DEFAULT);

            // TYPE_RAW matches the byte array from Pwd that fills this slot.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW,
                 (int)T2PackerFieldDataDefine.FIELD_MAX_PRECISION,
                 (int)T2PackerFieldDataDefine.FIELD_PRECISION_DEFAULT);

            // PasswordType is sent as a single char; its own summary gives '0' and '1' for the two
            // password modes, and the char default '\0' is sent unchanged if it is never set.
            packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR,
                 (int)T2PackerFieldDataDefine.FIELD_MAX_PRECISION,
                 (int)T2PackerFieldDataDefine.FIELD_PRECISION_DEFAULT);

            // Nine values, one per field and in the declared order; keep both lists in step when
            // editing either.
            packer.AddValue(this.UserToken);
            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.BranchNo);
            packer.AddValue(this.ClientId);
            packer.AddValue(this.FundAccount);
            // Pwd is evaluated at this call, so the encoded bytes come from whatever Password
            // holds when packing happens, not when it was assigned.
            packer.AddValue(this.Pwd);
            packer.AddValue(this.PasswordType);
        }

        #endregion
    }
}
