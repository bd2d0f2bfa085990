/*
 * Holds the parameters of request 339204 and packs them into an IT2Packer. These are the operator
 * and client identity, a start and end date, a bank code and bank account, a currency, and query,
 * sort and row-count settings. InitParams declares eighteen fields and then adds eighteen values
 * in matching order. The password field receives the bytes produced from Password by Pwd, not the
 * text itself.
 */
using System;

using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 银期出入金流水
    /// </summary>
    public class Req339204 : IApiReq
    {
        /// <summary>
        /// InitParams never reads this, so it is not part of the packed fields. All other settable
        /// properties are packed, Password only in encoded form through Pwd.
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
        /// 账户
        /// </summary>
        public string FundAccount { get; set; }
        /// <summary>
        /// 开始日期
        /// </summary>
        public int StartDate { get; set; }
        /// <summary>
        /// 结束日期
        /// </summary>
        public int EndDate { get; set; }
        /// <summary>
        /// 银行代码
        /// </summary>
        public string BankNo { get; set; }
        /// <summary>
        /// 定位串
        /// </summary>
        public string PositionStr { get; set; }
        /// <summary>
        /// 请求行数
        /// </summary>
        public int RequestNum { get; set; }
        /// <summary>
        /// 查询条件
        /// </summary>
        public char QueryType { get; set; }
        /// <summary>
        /// 排序方向
        /// </summary>
        public char SortDirection { get; set; }
        /// <summary>
        /// 银行账户
        /// </summary>
        public string BankAccount { get; set; }
        /// <summary>
        /// 币种
        /// </summary>
        public string MoneyType { get; set; }

        /// <summary>
        /// 密码加密
        /// </summary>
        public byte[] Pwd
        {
            // Evaluated on each access: Password is converted by Tool.PwdString2Byte and then
            // encoded by Crypto.EncodeExCSharp. The result always reflects the current Password.
            get { return Crypto.EncodeExCSharp(Tool.PwdString2Byte(this.Password)); }
        }


        #region IApiReq 成员

        public Int32 FunctionID
        {
            get
            {
                // A constant that matches the digits in the class name.
                return 339204;
            }
        }

        /// <summary>
        /// All fields are declared before any value is added. Values then fill the fields strictly
        /// by position, so the two lists below must keep the same length and order. For example,
        /// password is the sixth field, so Pwd must be the sixth value.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            //AddItem
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("client_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // TYPE_RAW, because the matching value is the byte array from Pwd.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // The string passed here sets the field name. It is start_date even though the
            // property is called StartDate, so renaming the property does not change the field.
            packer.AddField("start_date", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("end_date", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("bank_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("request_num", T2PackerFieldType.TYPE_INT, 16000000, 4);
            // QueryType and SortDirection are chars, so both fields are TYPE_CHAR. Changing either
            // property to another type means changing its field type too.
            packer.AddField("query_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("sort_direction", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("bank_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("money_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);

            //AddValue
            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.BranchNo);
            packer.AddValue(this.ClientId);
            // Reading Pwd here runs the encoding, so Password must be set before InitParams is
            // called.
            packer.AddValue(this.Pwd);
            packer.AddValue(this.PasswordType);
            packer.AddValue(this.UserToken);
            packer.AddValue(this.FundAccount);
            packer.AddValue(this.StartDate);
            packer.AddValue(this.EndDate);
            packer.AddValue(this.BankNo);
            packer.AddValue(this.PositionStr);
            packer.AddValue(this.RequestNum);
            packer.AddValue(this.QueryType);
            packer.AddValue(this.SortDirection);
            packer.AddValue(this.BankAccount);
            // The last value. It pairs with money_type, the eighteenth and last declared field.
            packer.AddValue(this.MoneyType);
        }

        #endregion
    }
}
