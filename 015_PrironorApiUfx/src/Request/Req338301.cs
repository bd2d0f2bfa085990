/*
 * Collects session, account and filter fields and writes them into a T2 packer as the body of
 * query 338301. InitParams declares nineteen fields, starting with user_token. It then appends
 * nineteen values in the same order, reading the properties at call time. Password reaches the
 * packer only through Pwd, encoded into bytes, and RequestNum and PositionStr are the last two
 * fields sent.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.T2Conn;
namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 期货双向报价查询
    /// </summary>
    public class Req338301:IApiReq
    {
        #region -----接口参数-----
        /// <summary>
        /// Request ID：用于响应返回值的匹配
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 前台会话标识[过程]
        /// 长度：64
        /// </summary>
        public string UserToken { get; set; }

        /// <summary>
        /// 操作分支机构
        /// 长度：4
        /// </summary>
        public int OpBranchNo { get; set; }

        /// <summary>
        /// 委托方式
        /// 长度：1
        /// </summary>
        public char OpEntrustWay { get; set; }

        /// <summary>
        /// 站点地址
        /// 长度：32
        /// </summary>
        public string OpStation { get; set; }

        /// <summary>
        /// 分支机构
        /// 长度：4
        /// </summary>
        public int BranchNo { get; set; }

        /// <summary>
        /// 股东代码
        /// 长度：11
        /// </summary>
        public string ClientId { get; set; }

        /// <summary>
        /// 资金账号[过程]
        /// 长度：23
        /// </summary>
        public string FundAccount { get; set; }

        /// <summary>
        /// 资金密码
        /// 长度：32
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// 交易所类别
        /// 长度：6
        /// 中金所 CFFEX
        /// 上海期货 SC
        /// 大连商品 DC
        /// 郑州商品 ZC
        /// 
        /// </summary>
        public string FutuExchType { get; set; }

        /// <summary>
        /// 期货账号[过程]
        /// 长度：20
        /// </summary>
        public string FuturesAccount { get; set; }

        /// <summary>
        /// 期货代码
        /// 长度：15
        /// </summary>
        public string FutuCode { get; set; }

        /// <summary>
        /// 报价状态代码
        /// 长度：16
        /// </summary>
        public string EnEntrustStatus { get; set; }

        /// <summary>
        /// 排序方向
        /// 长度：5
        /// </summary>
        public char SortDirection { get; set; }

        /// <summary>
        /// 批次号
        /// 长度：4
        /// </summary>
        public int BatchNo { get; set; }

        /// <summary>
        /// 委托编号
        /// 长度：4
        /// </summary>
        public int EntrustNo { get; set; }

        /// <summary>
        /// 委托标志
        /// 长度：1
        /// </summary>
        public char EntrustType { get; set; }

        /// <summary>
        /// 期货品种类型
        /// 长度：1
        /// </summary>
        public char FutuProductType { get; set; }

        /// <summary>
        /// 请求数量
        /// 长度：4
        /// </summary>
        public int RequestNum { get; set; }

        /// <summary>
        /// 定位串
        /// 长度：64
        /// </summary>
        public string PositionStr { get; set; }
        #endregion

        

        /// <summary>
        /// 密码处理
        /// </summary>
        public byte[] Pwd
        {
            // Each get runs both conversions again on the current Password: bytes from
            // Tool.PwdString2Byte, then Crypto.EncodeExCSharp.
            get
            {
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
            }
        }

        #region .-------IApiReq成员-------

        /// <summary>
        /// Fixed at 338301 regardless of the property values.
        /// </summary>
        public int FunctionID
        {
            get {
                return 338301; 
            }
        }

        /// <summary>
        /// Set the properties first, because the values are read during this call. Ints left unset
        /// go in as 0, and chars go in as '\0'.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // user_token is declared first here, unlike the requests that start with op_branch_no,
            // so UserToken must also be the first value.
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("client_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Raw bytes: the value is Pwd, not the Password string.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("futu_exch_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("futures_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("futu_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("en_entrust_status", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // sort_direction is declared TYPE_CHAR to match the char SortDirection property.
            packer.AddField("sort_direction", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("batch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("entrust_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("entrust_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("futu_product_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            // request_num and position_str are declared last, as fields 18 and 19.
            packer.AddField("request_num", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Pairing is by position only: value 1 is UserToken for user_token, value 8 is Pwd for
            // password, and value 19 is PositionStr for position_str. Moving one AddField or
            // AddValue without the other shifts every value after it into the wrong field.
            packer.AddValue(UserToken);
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(BranchNo);
            packer.AddValue(ClientId);
            packer.AddValue(FundAccount);
            // Pwd is evaluated here, so Password must already be set.
            packer.AddValue(Pwd);
            packer.AddValue(FutuExchType);
            packer.AddValue(FuturesAccount);
            packer.AddValue(FutuCode);
            packer.AddValue(EnEntrustStatus);
            packer.AddValue(SortDirection);
            packer.AddValue(BatchNo);
            packer.AddValue(EntrustNo);
            packer.AddValue(EntrustType);
            packer.AddValue(FutuProductType);
            // RequestNum is value 18, matching request_num.
            packer.AddValue(RequestNum);
            packer.AddValue(PositionStr);
        }
        #endregion
    }
}
