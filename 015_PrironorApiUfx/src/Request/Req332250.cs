/*
 * Packs the request for function 332250, a query of bank-securities transfer records, into sixteen
 * typed fields. Alongside the usual operator, client, account and password fields it carries the
 * bank code, an entrust number, the query type, ActionIn, a position string, a row count and a
 * sort direction. Callers set these properties. InitParams declares all sixteen fields on the
 * packer before appending the sixteen values in the same order, with Pwd supplying encoded bytes
 * for the raw password field.
 */
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Impl;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 方式二:银证转账流水查询
    /// </summary>
    public class Req332250 : IApiReq
    {
        #region ================请求UFX的请求及返回值========================

        /// <summary>
        /// 发起方操作方的机构代码
        /// </summary>
        public int OpBranchNo { get; set; }

        /// <summary>
        /// 委托方式
        /// </summary>
        public char OpEntrustWay { get; set; }

        /// <summary>
        /// 操作节点
        /// </summary>
        public string OpStation { get; set; }

        /// <summary>
        /// 银行机构代码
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
        /// 密码类型
        /// </summary>
        public char PasswordType { get; set; }

        /// <summary>
        /// 为了简化起见，调此接口前要先登录。JAVA/VB调用传NULL。
        /// </summary>
        public string UserToken { get; set; }

        /// <summary>
        /// 银行代码
        /// </summary>
        public string BankNo { get; set; }

        /// <summary>
        /// 委托编号
        /// </summary>
        public int EntrustNo { get; set; }

        /// <summary>
        /// 查询类型
        /// 0-查询未完成 1-查询已完成 2-都查询
        /// </summary>
        public char QueryType { get; set; }

        /// <summary>
        /// 拉取方式
        /// </summary>
        public int ActionIn { get; set; }

        /// <summary>
        /// 定位串
        /// </summary>
        public string PositionStr { get; set; }

        /// <summary>
        /// 请求行数
        /// </summary>
        public int RequestNum { get; set; }

        /// <summary>
        /// 排序子
        /// 0-顺序 1-倒序
        /// </summary>
        public char SortDirection { get; set; }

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
                return 332250;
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
            // The packer check happens only when MyAssert.Debug is set; without it a null packer
            // throws a NullReferenceException at the first AddField.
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

            // Raw because it is filled with the encoded bytes from Pwd, not the Password text.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW,
                 (int)T2PackerFieldDataDefine.FIELD_MAX_PRECISION,
                 (int)T2PackerFieldDataDefine.FIELD_PRECISION_DEFAULT);

            packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR,
                 (int)T2PackerFieldDataDefine.FIELD_MAX_PRECISION,
                 (int)T2PackerFieldDataDefine.FIELD_PRECISION_DEFAULT);

            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING,
                 (int)T2PackerFieldDataDefine.FIELD_MAX_PRECISION,
                 (int)T2PackerFieldDataDefine.FIELD_PRECISION_DEFAULT);

            packer.AddField("bank_no", T2PackerFieldType.TYPE_STRING,
                 (int)T2PackerFieldDataDefine.FIELD_MAX_PRECISION,
                 (int)T2PackerFieldDataDefine.FIELD_PRECISION_DEFAULT);

            // EntrustNo is an int field; an unset property is packed as 0, since the class sets no
            // other default.
            packer.AddField("entrust_no", T2PackerFieldType.TYPE_INT,
                 (int)T2PackerFieldDataDefine.FIELD_MAX_PRECISION,
                 (int)T2PackerFieldDataDefine.FIELD_PRECISION_DEFAULT);

            // QueryType is a single char; its summary lists '0', '1' and '2' for unfinished,
            // finished and both, and an unset value goes out as '\0'.
            packer.AddField("query_type", T2PackerFieldType.TYPE_CHAR,
                 (int)T2PackerFieldDataDefine.FIELD_MAX_PRECISION,
                 (int)T2PackerFieldDataDefine.FIELD_PRECISION_DEFAULT);

            // ActionIn is packed as an int under action_in with no check on its value.
            packer.AddField("action_in", T2PackerFieldType.TYPE_INT,
                 (int)T2PackerFieldDataDefine.FIELD_MAX_PRECISION,
                 (int)T2PackerFieldDataDefine.FIELD_PRECISION_DEFAULT);

            // PositionStr and RequestNum are sent as given; the request itself neither builds a
            // position string nor limits the row count.
            packer.AddField("position_str", T2PackerFieldType.TYPE_STRING,
                 (int)T2PackerFieldDataDefine.FIELD_MAX_PRECISION,
                 (int)T2PackerFieldDataDefine.FIELD_PRECISION_DEFAULT);

            packer.AddField("request_num", T2PackerFieldType.TYPE_INT,
                 (int)T2PackerFieldDataDefine.FIELD_MAX_PRECISION,
                 (int)T2PackerFieldDataDefine.FIELD_PRECISION_DEFAULT);

            // SortDirection, the last field, is a char whose summary gives '0' for forward order
            // and '1' for reverse.
            packer.AddField("sort_direction", T2PackerFieldType.TYPE_CHAR,
                 (int)T2PackerFieldDataDefine.FIELD_MAX_PRECISION,
                 (int)T2PackerFieldDataDefine.FIELD_PRECISION_DEFAULT);
            
            // Sixteen values in the same order as the declarations above; here position_str comes
            // before request_num, the reverse of Req331850, so the two lists must be kept aligned
            // by hand.
            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.BranchNo);
            packer.AddValue(this.ClientId);
            packer.AddValue(this.FundAccount);
            // Pwd is evaluated at this call, so the encoded bytes reflect Password as it stands
            // when InitParams runs.
            packer.AddValue(this.Pwd);
            packer.AddValue(this.PasswordType);
            packer.AddValue(this.UserToken);
            packer.AddValue(this.BankNo);
            packer.AddValue(this.EntrustNo);
            packer.AddValue(this.QueryType);
            packer.AddValue(this.ActionIn);
            packer.AddValue(this.PositionStr);
            // RequestNum is the fifteenth value, matching request_num, the fifteenth declared
            // field.
            packer.AddValue(this.RequestNum);
            packer.AddValue(this.SortDirection);
        }


        #endregion
    }
}
