/*
 * Builds the pass-through fund transfer request, function 338425. It sends the account and
 * credential fields used by 338422 plus serial_no, ten fields in all, with the password taken from
 * the encoded Pwd bytes. InitParams declares all ten fields first and then adds the values in the
 * same order.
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
    /// title:   资金划转透传
    /// </summary>
    public class Req338425 : IApiReq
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
        /// 流水
        /// </summary>
        public int SerialNo { get; set; }

        #endregion

        #region IApiReq 成员

        /// <summary>
        /// Password
        /// </summary>
        public byte[] Pwd {
            // Recomputed from Password on each access: PwdString2Byte converts the text and
            // Crypto.EncodeExCSharp encodes the bytes. No setter exists.
            get
            {
                return Crypto.EncodeExCSharp(Prironor.Api.Ufx.Extend.Tool.PwdString2Byte(Password));
            }
        }

        #endregion
        #region IApiReq 成员
        /// <summary>
        /// Constant 338425 for every instance.
        /// </summary>
        public int FunctionID{
            get{ return 338425;}
        }
        #endregion

        #region IApiReq 成员

        /// <summary>
        /// Reads the properties at call time, so all of them must be set first. An unset SerialNo
        /// is sent as 0.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            packer.AddField("op_branch_no",T2PackerFieldType.TYPE_INT,16000000,4);
            packer.AddField("op_entrust_way",T2PackerFieldType.TYPE_CHAR,16000000,4);
            packer.AddField("op_station",T2PackerFieldType.TYPE_STRING,16000000,4);
            packer.AddField("branch_no",T2PackerFieldType.TYPE_INT,16000000,4);
            packer.AddField("client_id",T2PackerFieldType.TYPE_STRING,16000000,4);
            packer.AddField("fund_account",T2PackerFieldType.TYPE_STRING,16000000,4);
            // Declared TYPE_RAW because its value is the byte array from Pwd.
            packer.AddField("password",T2PackerFieldType.TYPE_RAW,16000000,4);
            packer.AddField("password_type",T2PackerFieldType.TYPE_CHAR,16000000,4);
            packer.AddField("user_token",T2PackerFieldType.TYPE_STRING,16000000,4);
            // serial_no is the only field beyond the shared account block, and it goes last.
            packer.AddField("serial_no",T2PackerFieldType.TYPE_INT,16000000,4);
            // Values follow the ten fields above one for one. The values carry no names, so their
            // position alone ties each to its field.
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(BranchNo);
            packer.AddValue(ClientId);
            packer.AddValue(FundAccount);
            // The encoded bytes are packed here; the Password string is never added.
            packer.AddValue(Pwd);
            packer.AddValue(PasswordType);
            packer.AddValue(UserToken);
            // SerialNo is an int passed unchanged, matching the TYPE_INT serial_no field.
            packer.AddValue(SerialNo);
        }

        #endregion

    }
}
