/*
 * Holds the parameters of request 339200 and writes them into an IT2Packer as one row of named,
 * typed fields. A caller sets the properties and then calls InitParams, which first declares
 * sixteen fields and then adds sixteen values in the same order. The password is never packed as
 * text: InitParams reads Pwd, which encodes Password into bytes at that moment.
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
    public class Req339200 : IApiReq
    {
        /// <summary>
        /// InitParams never packs this, so its value does not reach the message. Every other
        /// settable property except Password is packed directly, and Password is packed only
        /// through Pwd.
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
        /// 客户机构
        /// </summary>
        public int BranchNo { get; set; }

        /// <summary>
        /// 客户账户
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
        /// 密码类别
        /// </summary>
        public char PasswordType { get; set; }
        /// <summary>
        /// 安全校验码
        /// </summary>
        public string UserToken { get; set; }
        /// <summary>
        /// 币种
        /// </summary>
        public string MoneyType { get; set; }
        /// <summary>
        /// 开始日期
        /// </summary>
        public int BeginDate { get; set; }
        /// <summary>
        /// 结束日期
        /// </summary>
        public int EndDate { get; set; }
        /// <summary>
        /// 定位串
        /// </summary>
        public string PositionStr { get; set; }
        /// <summary>
        /// 查询方式
        /// </summary>
        public char QueryMode { get; set; }
        /// <summary>
        /// 请求行数
        /// </summary>
        public int RequestNum { get; set; }
        /// <summary>
        /// 业务标志枚举
        /// </summary>
        public string EnBusinessFlag { get; set; }

        /// <summary>
        /// 密码加密
        /// </summary>
        public byte[] Pwd
        {
            // Recomputed on every read and not cached. Password goes through Tool.PwdString2Byte,
            // and those bytes go through Crypto.EncodeExCSharp, so changing Password changes what
            // the next read returns.
            get { return Crypto.EncodeExCSharp(Tool.PwdString2Byte(this.Password)); }
        }


        #region IApiReq 成员

        public Int32 FunctionID
        {
            get
            {
                // A constant. It matches the digits in the class name.
                return 339200;
            }
        }

        /// <summary>
        /// Works in two passes on the same packer: all AddField calls, then all AddValue calls.
        /// Values are matched to fields only by position, so the nth value fills the nth declared
        /// field. Inserting, removing or reordering a line in one pass without the same change in
        /// the other shifts every later value into the wrong field.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            //AddItem
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            // Each declared type must fit the C# type of the value added at the same position: int
            // properties use TYPE_INT, char uses TYPE_CHAR and string uses TYPE_STRING.
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("client_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Declared TYPE_RAW because the value added in seventh place is the byte array from
            // Pwd, not the Password string.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("money_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("begin_date", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("end_date", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("query_mode", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("request_num", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("en_business_flag", T2PackerFieldType.TYPE_STRING, 16000000, 4);

            //AddValue
            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.BranchNo);
            packer.AddValue(this.ClientId);
            packer.AddValue(this.FundAccount);
            // Pwd is evaluated here, so Password must already hold its final value when InitParams
            // runs.
            packer.AddValue(this.Pwd);
            packer.AddValue(this.PasswordType);
            packer.AddValue(this.UserToken);
            packer.AddValue(this.MoneyType);
            packer.AddValue(this.BeginDate);
            packer.AddValue(this.EndDate);
            packer.AddValue(this.PositionStr);
            packer.AddValue(this.QueryMode);
            packer.AddValue(this.RequestNum);
            packer.AddValue(this.EnBusinessFlag);
        }

        #endregion
    }
}
