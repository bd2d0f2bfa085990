/*
 * Packs the request for function 332252, a query of fund-balance changes, into thirteen typed
 * fields: operator branch, entrust way and station, the client's branch, client id and fund
 * account, the encoded password, password type, user token, money type, query direction, position
 * string and row count. InitParams declares the thirteen fields on the packer first, then appends
 * thirteen values in matching order. The raw password field is filled from Pwd, which encodes the
 * current Password each time it is read.
 */
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Impl;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 方式四:资金余额变动查询
    /// </summary>
    public class Req332252 : IApiReq
    {
        #region ================请求UFX的请求及返回值========================

        /// <summary>
        /// 发起方操作方的机构代码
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
        /// 客户所在机构代码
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
        /// 0-加密码
        /// 1-不加密码
        /// </summary>
        public char PasswordType { get; set; }

        /// <summary>
        /// 为了简化起见，调此接口前要先登录。JAVA/VB调用传NULL。
        /// </summary>
        public string UserToken { get; set; }

        /// <summary>
        /// 币种
        /// 人民币--0
        /// </summary>
        public string MoneyType { get; set; }

        /// <summary>
        /// 查询方向
        /// 0-出金 1-入金 2-不限
        /// </summary>
        public char QueryDirection { get; set; }

        /// <summary>
        /// 定位串
        /// </summary>
        public string PositionStr { get; set; }

        /// <summary>
        /// 请求行数
        /// </summary>
        public int RequestNum { get; set; }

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
                return 332252;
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
            // Runs only when MyAssert.Debug is set; otherwise a null packer leads to a
            // NullReferenceException on the first AddField.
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

            // Raw type to match the encoded byte array that Pwd supplies below.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW,
                 (int)T2PackerFieldDataDefine.FIELD_MAX_PRECISION,
                 (int)T2PackerFieldDataDefine.FIELD_PRECISION_DEFAULT);

            packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR,
                 (int)T2PackerFieldDataDefine.FIELD_MAX_PRECISION,
                 (int)T2PackerFieldDataDefine.FIELD_PRECISION_DEFAULT);

            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING,
                 (int)T2PackerFieldDataDefine.FIELD_MAX_PRECISION,
                 (int)T2PackerFieldDataDefine.FIELD_PRECISION_DEFAULT);

            // MoneyType is declared as a string even though its summary gives 0 for renminbi, so
            // it must be set as the text "0", not a number.
            packer.AddField("money_type", T2PackerFieldType.TYPE_STRING,
                 (int)T2PackerFieldDataDefine.FIELD_MAX_PRECISION,
                 (int)T2PackerFieldDataDefine.FIELD_PRECISION_DEFAULT);

            // QueryDirection is a single char; the summary lists '0', '1' and '2' for outflow,
            // inflow and either, and an unset value is packed as '\0'.
            packer.AddField("query_direction", T2PackerFieldType.TYPE_CHAR,
                 (int)T2PackerFieldDataDefine.FIELD_MAX_PRECISION,
                 (int)T2PackerFieldDataDefine.FIELD_PRECISION_DEFAULT);

            // position_str is declared before request_num, and the values below follow that same
            // order.
            packer.AddField("position_str", T2PackerFieldType.TYPE_STRING,
                 (int)T2PackerFieldDataDefine.FIELD_MAX_PRECISION,
                 (int)T2PackerFieldDataDefine.FIELD_PRECISION_DEFAULT);

            packer.AddField("request_num", T2PackerFieldType.TYPE_INT,
                 (int)T2PackerFieldDataDefine.FIELD_MAX_PRECISION,
                 (int)T2PackerFieldDataDefine.FIELD_PRECISION_DEFAULT);
            
            // Thirteen values in the declared order; each AddValue lands under the field at the
            // same position.
            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.BranchNo);
            packer.AddValue(this.ClientId);
            packer.AddValue(this.FundAccount);
            // Pwd is computed here from the current Password, so the encoding happens once per
            // InitParams call and reflects the password at packing time.
            packer.AddValue(this.Pwd);
            packer.AddValue(this.PasswordType);
            packer.AddValue(this.UserToken);
            // MoneyType is passed as the string it holds; nothing maps or checks it.
            packer.AddValue(this.MoneyType);
            packer.AddValue(this.QueryDirection);
            // PositionStr and RequestNum get no defaults: an unset row count goes out as 0 and an
            // unset position string is handed to AddValue as null.
            packer.AddValue(this.PositionStr);
            // RequestNum is the last value, matching request_num, the last declared field.
            packer.AddValue(this.RequestNum);
        }

        #endregion
    }
}
