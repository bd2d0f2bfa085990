/*
 * Packs the request for function 331850 into ten typed fields: the caller's user token and
 * operator details, the client's branch, client id and fund account, the encoded password, and the
 * request_num and position_str pair. Every property is a plain auto-property except Pwd, which
 * derives encoded bytes from Password on each read. InitParams declares all ten fields on the
 * packer first, then appends the ten values in matching order.
 */
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Impl;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 客户登录
    /// </summary>
    public class Req331850 : IApiReq
    {
        #region ========请求UFX的请求及返回值=========

        public string UserToken { get; set; }               // 用户令牌
        public int OpBranchNo { get; set; }                 // 发起方操作方的机构代码
        public char OpEntrustWay { get; set; }              // 委托方式
        public string OpStation { get; set; }               // 操作节点
        public int BranchNo { get; set; }                   // 机构号
        public string ClientId { get; set; }                // 客户代码
        public string FundAccount { get; set; }             // 资金帐号
        public string Password { get; set; }                // 交易密码
        /// <summary>
        /// Recomputed on every read: Tool.PwdString2Byte converts Password to bytes and
        /// Crypto.EncodeExCSharp encodes them; there is no setter and nothing is cached, so
        /// changing Password changes the next value read.
        /// </summary>
        public byte[] Pwd { get { return Crypto.EncodeExCSharp(Tool.PwdString2Byte(this.Password)); } }
        /// <summary>
        /// Sent unchanged as request_num; the class applies no default or range check, so an unset
        /// value goes out as 0.
        /// </summary>
        public int RequestNum { get; set; }                 // 请求行数
        public string PositionStr { get; set; }             // 定位串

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
                return 331850;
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
            // The assertion is evaluated only when MyAssert.Debug is true; in other builds a null
            // packer fails at the first AddField with a NullReferenceException.
            if (MyAssert.Debug)
                MyAssert.Assert(packer != null, ExceptMsg.XmlPackerError);
            
            /* 请求参数 START */

            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING,
                (int)T2PackerFieldDataDefine.FIELD_MAX_PRECISION,
                (int)T2PackerFieldDataDefine.FIELD_PRECISION_DEFAULT);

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

            // Raw field because its value comes from Pwd, a byte array, rather than from the
            // Password text.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW,
                (int)T2PackerFieldDataDefine.FIELD_MAX_PRECISION,
                (int)T2PackerFieldDataDefine.FIELD_PRECISION_DEFAULT);

            packer.AddField("request_num", T2PackerFieldType.TYPE_INT,
                (int)T2PackerFieldDataDefine.FIELD_MAX_PRECISION,
                (int)T2PackerFieldDataDefine.FIELD_PRECISION_DEFAULT);

            packer.AddField("position_str", T2PackerFieldType.TYPE_STRING,
                (int)T2PackerFieldDataDefine.FIELD_MAX_PRECISION,
                (int)T2PackerFieldDataDefine.FIELD_PRECISION_DEFAULT);

            // Ten values in the same order as the ten fields above, starting with the token; here
            // user_token comes first, unlike Req331157 where it comes after password_type, so a
            // value list copied between these classes would misplace fields.
            packer.AddValue(this.UserToken);
            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.BranchNo);
            packer.AddValue(this.ClientId);
            packer.AddValue(this.FundAccount);
            packer.AddValue(this.Pwd);
            packer.AddValue(this.RequestNum);
            packer.AddValue(this.PositionStr);

            /* 请求参数 END */
        }

        #endregion
    }
}
