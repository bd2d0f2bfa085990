/*
 * Packs the request for function 332253, a query of bank-side records produced during
 * bank-securities transfers, into thirteen typed fields. Besides the operator, client, account and
 * password fields it carries user token, fund password, bank password, bank code and money type.
 * InitParams declares all thirteen on the packer, then appends thirteen values in the same order.
 * The trading password goes through Pwd and is packed as encoded bytes. The fund and bank
 * passwords are declared as strings and packed straight from their properties.
 */
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Impl;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 方式五:查询银证转账过程中银行流水信息
    /// </summary>
    public class Req332253 : IApiReq
    {
        #region ========请求UFX的请求及返回值=========

        /// <summary>
        /// 发起方操作方的机构代码
        /// </summary>
        public int OpBranchNo { get; set; }

        /// <summary>
        /// 委托方式
        /// </summary>
        public char OpEntrustWay { get; set; }

        /// <summary>
        /// 操作节点
        /// </summary>
        public string OpStation { get; set; }

        /// <summary>
        /// 资金客户所在机构代码
        /// </summary>
        public int BranchNo { get; set; }

        /// <summary>
        /// 客户代码
        /// </summary>
        public string ClientId { get; set; }

        /// <summary>
        /// 资金账户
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
        /// 0-加密码
        /// 1-不加密码
        /// </summary>
        public char PasswordType { get; set; }

        /// <summary>
        /// 为了简化起见，调此接口前要先登录。JAVA/VB调用传NULL。
        /// </summary>
        public string UserToken { get; set; }

        /// <summary>
        /// 资金密码
        /// </summary>
        public string FundPassword { get; set; }

        /// <summary>
        /// 银行业务密码
        /// </summary>
        public string BankPassword { get; set; }

        /// <summary>
        /// 银行代码
        /// </summary>
        public string BankNo { get; set; }

        /// <summary>
        /// 币种
        /// </summary>
        public string MoneyType { get; set; }

        /// <summary>
        /// 请求序号
        /// </summary>
        public int RequestID { get; set; }

        #endregion


        #region ================获取功能号及打包========================

        /// <summary>
        /// 功能号
        /// </summary>
        public int FunctionID
        {
            get
            {
                return 332253;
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
            // Checked only under MyAssert.Debug; in other cases a null packer throws a
            // NullReferenceException at the first AddField call.
            if (MyAssert.Debug)
                MyAssert.Assert(packer != null, ExceptMsg.XmlPackerError);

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

            // TYPE_RAW because Pwd, a byte array, supplies this value.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW,
                 (int)T2PackerFieldDataDefine.FIELD_MAX_PRECISION,
                 (int)T2PackerFieldDataDefine.FIELD_PRECISION_DEFAULT);

            // PasswordType is one char; its summary gives '0' and '1' as the two modes, and the
            // char default '\0' is sent if it is never set.
            packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR,
                 (int)T2PackerFieldDataDefine.FIELD_MAX_PRECISION,
                 (int)T2PackerFieldDataDefine.FIELD_PRECISION_DEFAULT);

            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING,
                 (int)T2PackerFieldDataDefine.FIELD_MAX_PRECISION,
                 (int)T2PackerFieldDataDefine.FIELD_PRECISION_DEFAULT);

            // fund_password and bank_password are plain string fields; their values are the
            // FundPassword and BankPassword text, which does not pass through the Crypto encoding
            // that Pwd applies.
            packer.AddField("fund_password", T2PackerFieldType.TYPE_STRING,
                 (int)T2PackerFieldDataDefine.FIELD_MAX_PRECISION,
                 (int)T2PackerFieldDataDefine.FIELD_PRECISION_DEFAULT);

            packer.AddField("bank_password", T2PackerFieldType.TYPE_STRING,
                 (int)T2PackerFieldDataDefine.FIELD_MAX_PRECISION,
                 (int)T2PackerFieldDataDefine.FIELD_PRECISION_DEFAULT);

            // bank_no and money_type come last here, after the two passwords; the value list below
            // keeps this order.
            packer.AddField("bank_no", T2PackerFieldType.TYPE_STRING,
                 (int)T2PackerFieldDataDefine.FIELD_MAX_PRECISION,
                 (int)T2PackerFieldDataDefine.FIELD_PRECISION_DEFAULT);

            packer.AddField("money_type", T2PackerFieldType.TYPE_STRING,
                 (int)T2PackerFieldDataDefine.FIELD_MAX_PRECISION,
                 (int)T2PackerFieldDataDefine.FIELD_PRECISION_DEFAULT);

            // Thirteen values in the declared order; changing either list alone shifts every later
            // value under the wrong field name.
            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.BranchNo);
            packer.AddValue(this.ClientId);
            packer.AddValue(this.FundAccount);
            // Reading Pwd here converts and encodes Password at packing time, so the bytes match
            // the password as it is when InitParams is called.
            packer.AddValue(this.Pwd);
            packer.AddValue(this.PasswordType);
            packer.AddValue(this.UserToken);
            // FundPassword and BankPassword are handed over exactly as set, including null.
            packer.AddValue(this.FundPassword);
            packer.AddValue(this.BankPassword);
            packer.AddValue(this.BankNo);
            // MoneyType, the last value, matches money_type, the last declared field.
            packer.AddValue(this.MoneyType);
        }

        #endregion
    }
}
