/*
 * Packs the request for function 332200, a transfer of funds between the trading account and the
 * bank account, into sixteen typed fields. Beyond the account and operator fields shared with the
 * other requests here, it carries the transfer direction as a char, the amount as a double, the
 * fund and bank passwords, and a free-text remark. InitParams declares all sixteen fields on the
 * packer and then appends sixteen values in the same order. Only the trading password is turned
 * into encoded bytes through Pwd; the fund and bank passwords are declared as strings and packed
 * as their text.
 */
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Impl;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// TA客户资金划转
    /// 包括客户主动发起的在交易账户和银行账户之间的划转
    /// 包含柜台发起的在交易账户和银行账户之间的划转
    /// 
    /// 请求UFX的请求及返回值
    /// </summary>
    public class Req332200 : IApiReq
    {
        #region ================请求UFX的请求及返回值========================
        /// <summary>
        /// 发起方操作方的机构代码--银行机构代码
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
        /// 客户所在机构代码--银行机构代码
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

        /// <summary>
        /// 为了简化起见，调此接口前要先登录。JAVA/VB调用传NULL。
        /// </summary>
        public string UserToken { get; set; }

        /// <summary>
        /// 币种
        /// </summary>
        public string MoneyType { get; set; }

        /// <summary>
        /// 银行代码
        /// </summary>
        public string BankNo { get; set; }


        /// <summary>
        /// 银证方向
        /// 0-转入证券账户 1-转出证券账户
        /// </summary>
        public char TransferDirection { get; set; }

        /// <summary>
        /// 转账金额
        /// </summary>
        public double OccurBalance { get; set; }

        /// <summary>
        /// 资金密码
        /// </summary>
        public string FundPassword { get; set; }

        /// <summary>
        /// 银行密码
        /// </summary>
        public string BankPassword { get; set; }  

        /// <summary>
        /// Lower-case name, unlike the other properties; it is packed as the last value, under the
        /// string field remark.
        /// </summary>
        public string remark { get; set; }


        /// <summary>
        /// 请求序号
        /// </summary>
        public int RequestID { get; set; }

        #endregion

        #region ================获取功能号及打包========================

        /// <summary>
        /// 功能号
        /// 
        /// 332200--TA客户资金划转
        /// 包括客户主动发起的在交易账户和银行账户之间的划转
        /// 包含柜台发起的在交易账户和银行账户之间的划转
        /// </summary>
        public int FunctionID
        {
            // The same number is returned for every instance, whatever the properties hold.
            get
            {
                return 332200;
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
            // The assertion only runs when MyAssert.Debug is set; otherwise a null packer surfaces
            // as a NullReferenceException at the first AddField.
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

            // TYPE_RAW because the value packed for it is the encoded byte array from Pwd.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW,
                (int)T2PackerFieldDataDefine.FIELD_MAX_PRECISION,
                (int)T2PackerFieldDataDefine.FIELD_PRECISION_DEFAULT);

            packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR,
                (int)T2PackerFieldDataDefine.FIELD_MAX_PRECISION,
                (int)T2PackerFieldDataDefine.FIELD_PRECISION_DEFAULT);

            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING,
                (int)T2PackerFieldDataDefine.FIELD_MAX_PRECISION,
                (int)T2PackerFieldDataDefine.FIELD_PRECISION_DEFAULT);

            packer.AddField("money_type", T2PackerFieldType.TYPE_STRING,
                (int)T2PackerFieldDataDefine.FIELD_MAX_PRECISION,
                (int)T2PackerFieldDataDefine.FIELD_PRECISION_DEFAULT);

            packer.AddField("bank_no", T2PackerFieldType.TYPE_STRING,
                (int)T2PackerFieldDataDefine.FIELD_MAX_PRECISION,
                (int)T2PackerFieldDataDefine.FIELD_PRECISION_DEFAULT);

            // TransferDirection and OccurBalance describe the transfer itself: the direction is a
            // single char whose meanings the property summary lists, and the amount is declared
            // TYPE_DOUBLE; neither is validated here, so a zero or negative amount is packed as
            // given.
            packer.AddField("transfer_direction", T2PackerFieldType.TYPE_CHAR,
                (int)T2PackerFieldDataDefine.FIELD_MAX_PRECISION,
                (int)T2PackerFieldDataDefine.FIELD_PRECISION_DEFAULT);

            // The amount travels as a double, and decimal amounts have no exact binary form, so
            // 100.10, for example, is packed as the nearest double rather than exactly 100.10.
            packer.AddField("occur_balance", T2PackerFieldType.TYPE_DOUBLE,
                (int)T2PackerFieldDataDefine.FIELD_MAX_PRECISION,
                (int)T2PackerFieldDataDefine.FIELD_PRECISION_DEFAULT);

            // Fund and bank passwords are declared as plain strings and filled straight from
            // FundPassword and BankPassword, without the Pwd encoding applied to the trading
            // password.
            packer.AddField("fund_password", T2PackerFieldType.TYPE_STRING,
                (int)T2PackerFieldDataDefine.FIELD_MAX_PRECISION,
                (int)T2PackerFieldDataDefine.FIELD_PRECISION_DEFAULT);

            packer.AddField("bank_password", T2PackerFieldType.TYPE_STRING,
                (int)T2PackerFieldDataDefine.FIELD_MAX_PRECISION,
                (int)T2PackerFieldDataDefine.FIELD_PRECISION_DEFAULT);

            packer.AddField("remark", T2PackerFieldType.TYPE_STRING,
                (int)T2PackerFieldDataDefine.FIELD_MAX_PRECISION,
                (int)T2PackerFieldDataDefine.FIELD_PRECISION_DEFAULT);

            // Sixteen values in the order of the sixteen declarations; the nth AddValue belongs to
            // the nth field.
            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.BranchNo);
            packer.AddValue(this.ClientId);
            packer.AddValue(this.FundAccount);
            // Pwd, not Password, is passed, so this value is the encoded byte array that matches
            // the raw field type.
            packer.AddValue(this.Pwd);
            packer.AddValue(this.PasswordType);
            packer.AddValue(this.UserToken);
            packer.AddValue(this.MoneyType);
            packer.AddValue(this.BankNo);
            packer.AddValue(this.TransferDirection);
            // OccurBalance goes out as the double it holds; no rounding to cents is done here.
            packer.AddValue(this.OccurBalance);
            packer.AddValue(this.FundPassword);
            packer.AddValue(this.BankPassword);
            packer.AddValue(this.remark);
        }

        #endregion
    }
}
