/*
 * Packs the request for function 332213, a bank account balance query, into nine typed fields:
 * operator branch, entrust way and station, the client's branch, client id and fund account, the
 * encoded password, user token and money type. Unlike most requests in this set it sends no
 * password_type and no bank_no. InitParams declares the nine fields on the packer, then appends
 * the nine values in the same order. The password value is taken from Pwd, so the field declared
 * raw receives encoded bytes.
 */
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Impl;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    ///  方式五:银行账户余额查询 【-- 请求UFX的请求及返回值 --】
    /// </summary>
    public class Req332213 : IApiReq
    {
        #region ========请求UFX的请求及返回值=========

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
        /// 为了简化起见，调此接口前要先登录。JAVA/VB调用传NULL。
        /// </summary>
        public string UserToken { get; set; }

        /// <summary>
        /// 币种
        /// </summary>
        public string MoneyType { get; set; }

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
                return 332213;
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
            // Evaluated only when MyAssert.Debug is true; in other cases a null packer throws a
            // NullReferenceException at the first AddField call.
            if (MyAssert.Debug)
                MyAssert.Assert(packer != null, ExceptMsg.XmlPackerError);

            // Every field uses the same maximum-precision and default-precision constants; the
            // name and the type argument are the only parts that differ.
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

            // Declared raw because its value is the byte array from Pwd; the plain Password string
            // is never packed.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW,
                 (int)T2PackerFieldDataDefine.FIELD_MAX_PRECISION,
                 (int)T2PackerFieldDataDefine.FIELD_PRECISION_DEFAULT);

            // user_token follows password directly because this request has no password_type
            // field; the value list below leaves out the same entry.
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING,
                 (int)T2PackerFieldDataDefine.FIELD_MAX_PRECISION,
                 (int)T2PackerFieldDataDefine.FIELD_PRECISION_DEFAULT);

            packer.AddField("money_type", T2PackerFieldType.TYPE_STRING,
                 (int)T2PackerFieldDataDefine.FIELD_MAX_PRECISION,
                 (int)T2PackerFieldDataDefine.FIELD_PRECISION_DEFAULT);

            // Nine values in the declared order; a field added above needs its value at the same
            // position here.
            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.BranchNo);
            packer.AddValue(this.ClientId);
            packer.AddValue(this.FundAccount);
            // Pwd is read here, so Password is converted and encoded at packing time, and any
            // later change to Password does not affect bytes already packed.
            packer.AddValue(this.Pwd);
            packer.AddValue(this.UserToken);
            packer.AddValue(this.MoneyType);
        }



        #endregion
    }
}
