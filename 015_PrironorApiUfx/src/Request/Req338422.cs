/*
 * Builds the asset query request, function 338422, which identifies the account by branch, client
 * id, fund account and encoded password. The caller sets the properties. InitParams then declares
 * eleven fields and adds eleven values in the same order, taking the password from Pwd rather than
 * the Password text. Password type and user token go out right after the password, and request_num
 * and position_str close the list.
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
    /// title:   资产查询
    /// </summary>
    public class Req338422 : IApiReq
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
        /// 请求查询次数
        /// </summary>
        public int RequestNum { get; set; }

        #endregion

        #region IApiReq 成员

        /// <summary>
        /// 定位串
        /// </summary>
        public string PositionStr { get; set; }

        #endregion

        #region IApiReq 成员

        /// <summary>
        /// Password
        /// </summary>
        public byte[] Pwd {
            // Derived on every read: Password is converted by PwdString2Byte and then encoded by
            // Crypto.EncodeExCSharp. There is no setter, so change Password instead.
            get
            {
                return Crypto.EncodeExCSharp(Prironor.Api.Ufx.Extend.Tool.PwdString2Byte(Password));
            }
        }

        #endregion

        #region IApiReq 成员
        /// <summary>
        /// Fixed at 338422 for every instance.
        /// </summary>
        public int FunctionID{
            get{ return 338422;}
        }
        #endregion

        #region IApiReq 成员

        /// <summary>
        /// Reads each property when called, so all values, Password included, must be set first.
        /// Unset int fields go out as 0 and unset char fields as '\0'.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            packer.AddField("op_branch_no",T2PackerFieldType.TYPE_INT,16000000,4);
            packer.AddField("op_entrust_way",T2PackerFieldType.TYPE_CHAR,16000000,4);
            packer.AddField("op_station",T2PackerFieldType.TYPE_STRING,16000000,4);
            packer.AddField("branch_no",T2PackerFieldType.TYPE_INT,16000000,4);
            packer.AddField("client_id",T2PackerFieldType.TYPE_STRING,16000000,4);
            packer.AddField("fund_account",T2PackerFieldType.TYPE_STRING,16000000,4);
            // Declared TYPE_RAW because the matching value is the byte array from Pwd.
            packer.AddField("password",T2PackerFieldType.TYPE_RAW,16000000,4);
            // password_type travels as a single char right after the encoded password.
            packer.AddField("password_type",T2PackerFieldType.TYPE_CHAR,16000000,4);
            packer.AddField("user_token",T2PackerFieldType.TYPE_STRING,16000000,4);
            packer.AddField("request_num",T2PackerFieldType.TYPE_INT,16000000,4);
            packer.AddField("position_str",T2PackerFieldType.TYPE_STRING,16000000,4);
            // Values are added in the same sequence as the eleven fields above. Inserting a field
            // means inserting its value at the matching spot.
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(BranchNo);
            packer.AddValue(ClientId);
            packer.AddValue(FundAccount);
            // Reading Pwd here runs the encoding for this packing; the plain Password string is
            // not added.
            packer.AddValue(Pwd);
            packer.AddValue(PasswordType);
            packer.AddValue(UserToken);
            // RequestNum then PositionStr, matching request_num and position_str as declared.
            packer.AddValue(RequestNum);
            packer.AddValue(PositionStr);
        }

        #endregion

    }
}
