/*
 * Holds the parameters of request 339306 and writes them into an IT2Packer as fifteen named, typed
 * fields. The operator and client identity, date range, currency, query mode, position string and
 * row count are declared first. The matching values are then added in the same order. The password
 * is sent as bytes that Pwd encodes from Password when InitParams reads it.
 */
using System;

using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 资金流水查询
    /// </summary>
    public class Req339306 : IApiReq
    {
        /// <summary>
        /// This property is not packed by InitParams. All other settable properties are, Password
        /// only through Pwd.
        /// </summary>
        public int RequestID { get; set; }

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
        /// 客户账户
        /// </summary>
        public string ClientId { get; set; }
        /// <summary>
        /// 账户
        /// </summary>
        public string FundAccount { get; set; }
        /// <summary>
        /// 客户机构
        /// </summary>
        public int BranchNo { get; set; }
        /// <summary>
        /// 密码
        /// </summary>
        public string Password { get; set; }
        
        /// <summary>
        /// 密码类别
        /// </summary>
        public char PasswordType { get; set; }
        /// <summary>
        /// 安全校验码
        /// </summary>
        public string UserToken { get; set; }
        /// <summary>
        /// 开始日期
        /// </summary>
        public int StartDate { get; set; }
        /// <summary>
        /// 结束日期
        /// </summary>
        public int EndDate { get; set; }
        /// <summary>
        /// 币种
        /// </summary>
        public string MoneyType { get; set; }
        /// <summary>
        /// 查询方式
        /// </summary>
        public char QueryMode { get; set; }
        /// <summary>
        /// 定位串
        /// </summary>
        public string PositionStr { get; set; }
        /// <summary>
        /// 请求行数
        /// </summary>
        public int RequestNum { get; set; }

        /// <summary>
        /// 密码加密
        /// </summary>
        public byte[] Pwd
        {
            // Runs the conversion on every read: Tool.PwdString2Byte turns Password into bytes,
            // and Crypto.EncodeExCSharp encodes them.
            get { return Crypto.EncodeExCSharp(Tool.PwdString2Byte(this.Password)); }
        }

        #region IApiReq 成员

        public Int32 FunctionID
        {
            get
            {
                // A constant matching the digits in the class name.
                return 339306;
            }
        }

        /// <summary>
        /// Field declarations and values are two separate passes, paired only by position. Here
        /// branch_no comes after client_id and fund_account, and the value list follows that same
        /// order. Any reordering has to be applied to both passes.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            //AddItem
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("client_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            // Declared TYPE_RAW because the seventh value is the byte array from Pwd.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("start_date", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("end_date", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("money_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("query_mode", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("request_num", T2PackerFieldType.TYPE_INT, 16000000, 4);
            //AddValue
            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.ClientId);
            packer.AddValue(this.FundAccount);
            packer.AddValue(this.BranchNo);
            // Pwd is evaluated here, so Password must be set beforehand.
            packer.AddValue(this.Pwd);
            packer.AddValue(this.PasswordType);
            packer.AddValue(this.UserToken);
            packer.AddValue(this.StartDate);
            packer.AddValue(this.EndDate);
            packer.AddValue(this.MoneyType);
            packer.AddValue(this.QueryMode);
            packer.AddValue(this.PositionStr);
            // Fills request_num, the fifteenth and last declared field.
            packer.AddValue(this.RequestNum);
        }

        #endregion
    }
}
