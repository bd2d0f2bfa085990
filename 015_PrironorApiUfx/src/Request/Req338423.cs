/*
 * Builds the fund transfer request, function 338423. Besides the same account and credential
 * fields as the asset query, it sends fuswap_flag, fuswap_type and the amount ask_balance as a
 * double. InitParams declares twelve fields and adds twelve values in that order. The password
 * comes from Pwd, which encodes the Password text on each read.
 */
using System;
using Prironor.Api;
using Prironor.Api.Ufx;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Extend;
using System.Windows;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// title:   资金划转
    /// </summary>
    public class Req338423 : IApiReq
    {
        #region IApiReq 成员

        /// <summary>
        /// 请求ID，异步接口主要依靠函数ID和请求ID来处理响应
        /// </summary>
        public int RequestID { get; set; }

        #endregion

        #region IApiReq 成员

        /// <summary>
        /// 操作分支机构
        /// </summary>
        public Int32 OpBranchNo { get; set; }

        #endregion

        #region IApiReq 成员

        /// <summary>
        /// 委托方式
        /// </summary>
        public char OpEntrustWay { get; set; }

        #endregion

        #region IApiReq 成员

        /// <summary>
        /// 站点地址
        /// </summary>
        public string OpStation { get; set; }

        #endregion

        #region IApiReq 成员

        /// <summary>
        /// 交易分支机构
        /// </summary>
        public Int32 BranchNo { get; set; }

        #endregion

        #region IApiReq 成员

        /// <summary>
        /// 客户号
        /// </summary>
        public string ClientId { get; set; }

        #endregion

        #region IApiReq 成员

        /// <summary>
        /// 资金账户
        /// </summary>
        public string FundAccount { get; set; }

        #endregion

        #region IApiReq 成员

        /// <summary>
        /// 密码
        /// </summary>
        public string Password { get; set; }

        #endregion

        #region IApiReq 成员

        /// <summary>
        /// 密码类型
        /// </summary>
        public char PasswordType { get; set; }

        #endregion

        #region IApiReq 成员

        /// <summary>
        /// 操作员令牌
        /// </summary>
        public string UserToken { get; set; }

        #endregion

        #region IApiReq 成员

        /// <summary>
        /// 资金划转标志
        /// </summary>
        public char FuswapFlag { get; set; }

        #endregion

        #region IApiReq 成员

        /// <summary>
        /// 资金划转方式
        /// </summary>
        public char FuswapType { get; set; }

        #endregion

        #region IApiReq 成员

        /// <summary>
        /// 划转金额
        /// </summary>
        public double AskBalance { get; set; }

        #endregion

        #region IApiReq 成员

        /// <summary>
        /// Password
        /// </summary>
        public byte[] Pwd {
            // Computed from Password on each read via PwdString2Byte and Crypto.EncodeExCSharp. It
            // is read-only, so set Password to change it.
            get
            {
                return Crypto.EncodeExCSharp(Prironor.Api.Ufx.Extend.Tool.PwdString2Byte(Password));
            }
        }

        #endregion
        #region IApiReq 成员

        /// <summary>
        /// Call only after every property is set, because the values are read here. An unset
        /// AskBalance is sent as 0.0 and unset char flags as '\0'.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            packer.AddField("op_branch_no",T2PackerFieldType.TYPE_INT,16000000,4);
            packer.AddField("op_entrust_way",T2PackerFieldType.TYPE_CHAR,16000000,4);
            packer.AddField("op_station",T2PackerFieldType.TYPE_STRING,16000000,4);
            packer.AddField("branch_no",T2PackerFieldType.TYPE_INT,16000000,4);
            packer.AddField("client_id",T2PackerFieldType.TYPE_STRING,16000000,4);
            packer.AddField("fund_account",T2PackerFieldType.TYPE_STRING,16000000,4);
            // TYPE_RAW matches the byte array that Pwd supplies for this field.
            packer.AddField("password",T2PackerFieldType.TYPE_RAW,16000000,4);
            packer.AddField("password_type",T2PackerFieldType.TYPE_CHAR,16000000,4);
            packer.AddField("user_token",T2PackerFieldType.TYPE_STRING,16000000,4);
            packer.AddField("fuswap_flag",T2PackerFieldType.TYPE_CHAR,16000000,4);
            packer.AddField("fuswap_type",T2PackerFieldType.TYPE_CHAR,16000000,4);
            // ask_balance is the only TYPE_DOUBLE field and pairs with AskBalance, the last value
            // added.
            packer.AddField("ask_balance",T2PackerFieldType.TYPE_DOUBLE,16000000,4);
            // Values go in the same order as the twelve fields above. AddValue takes no field
            // name, so only its position ties each value to its field.
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(BranchNo);
            packer.AddValue(ClientId);
            packer.AddValue(FundAccount);
            // The encoded bytes are what get packed, not the Password string.
            packer.AddValue(Pwd);
            packer.AddValue(PasswordType);
            packer.AddValue(UserToken);
            // FuswapFlag and FuswapType are single chars, packed as given without checks.
            packer.AddValue(FuswapFlag);
            packer.AddValue(FuswapType);
            // AskBalance is passed unchanged; no rounding or sign check happens here.
            packer.AddValue(AskBalance);
        }

        #endregion
        /// <summary>
        /// Constant 338423 for every instance, unaffected by the transfer fields.
        /// </summary>
        public int FunctionID{
            get{ return 338423;}
        }
    }
}
