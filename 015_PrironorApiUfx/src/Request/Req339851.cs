/*
 * Holds the parameters of request 339851 and packs them into an IT2Packer as thirteen fields. The
 * fields cover a token, the operator and client identity, a date range, a currency, a total type
 * and a language type. In this request the user token is the first field, and no password type is
 * sent. InitParams declares all fields first and then adds the values in the same order.
 */
using System;

using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 历史资金
    /// </summary>
    public class Req339851 : IApiReq
    {
        /// <summary>
        /// InitParams never packs this value. Every other settable property is packed, Password in
        /// encoded form through Pwd.
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 安全校验码
        /// </summary>
        public string UserToken { get; set; }

        /// <summary>
        /// 操作机构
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
        /// 客户机构
        /// </summary>
        public int BranchNo { get; set; }
        /// <summary>
        /// 客户账号
        /// </summary>
        public string ClientId { get; set; }
        /// <summary>
        /// 账户
        /// </summary>
        public string FundAccount { get; set; }
        /// <summary>
        /// 密码
        /// </summary>
        public string Password { get; set; }
        /// <summary>
        /// 开始日期
        /// </summary>
        public int BeginDate { get; set; }
        /// <summary>
        /// 结束日期
        /// </summary>
        public int EndDate { get; set; }
        /// <summary>
        /// 币种
        /// </summary>
        public string MoneyType { get; set; }
        /// <summary>
        /// 总账类型
        /// </summary>
        public char TotalType { get; set; }
        /// <summary>
        /// 语言类型
        /// </summary>
        public string LanguageType { get; set; }

        /// <summary>
        /// 密码加密
        /// </summary>
        public byte[] Pwd
        {
            // Not cached: each read converts Password with Tool.PwdString2Byte and encodes the
            // bytes with Crypto.EncodeExCSharp.
            get { return Crypto.EncodeExCSharp(Tool.PwdString2Byte(this.Password)); }
        }


        #region IApiReq 成员

        /// <summary>
        /// Leaves every property at its C# default (0 for ints, '\0' for chars, null for strings)
        /// until the caller sets it.
        /// </summary>
        public Req339851()
        {
        }
        
        public Int32 FunctionID
        {
            get
            {
                // A constant equal to the digits in the class name.
                return 339851;
            }
        }

        /// <summary>
        /// Declares the thirteen fields and then adds thirteen values, matched by position.
        /// user_token is declared first, so UserToken must also be the first value added.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            //AddItem
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("client_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // TYPE_RAW, because the eighth value is the byte array produced by Pwd.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("begin_date", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("end_date", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("money_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // TotalType is a char, so the field is TYPE_CHAR. LanguageType is a string and uses
            // TYPE_STRING.
            packer.AddField("total_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("language_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);

            //AddValue
            packer.AddValue(this.UserToken);
            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.BranchNo);
            packer.AddValue(this.ClientId);
            packer.AddValue(this.FundAccount);
            // Pwd is computed at this point from the current Password.
            packer.AddValue(this.Pwd);
            packer.AddValue(this.BeginDate);
            packer.AddValue(this.EndDate);
            packer.AddValue(this.MoneyType);
            packer.AddValue(this.TotalType);
            // The last value, for language_type, the thirteenth declared field.
            packer.AddValue(this.LanguageType);
        }

        #endregion
    }
}
