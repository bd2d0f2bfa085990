/*
 * Collects session, account and filter fields and writes them into a T2 packer as the body of
 * query 338303. InitParams declares eighteen fields, starting with user_token. It then appends
 * eighteen values in that same order, reading each property at call time. Password is sent only as
 * the encoded bytes from Pwd.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.T2Conn;
namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 期货持仓数据查询
    /// </summary>
    public class Req338303:IApiReq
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
        /// 买卖标志
        /// 长度：1
        /// </summary>
        public char EntrustBs { get; set; }

        /// <summary>
        /// 方向
        /// 长度：1
        /// </summary>
        public char SortDirection { get; set; }

        /// <summary>
        /// 查询模式
        /// 长度：1
        /// </summary>
        public char QueryMode { get; set; }

        /// <summary>
        /// 请求数量
        /// 长度：4
        /// </summary>
        public int RequestNum { get; set; }

        /// <summary>
        /// 投机套保标识
        /// 长度：1
        /// </summary>
        public char HedgeFlag { get; set; }

        /// <summary>
        /// 期货品种类型
        /// 长度：1
        /// </summary>
        public char FutuProductType { get; set; }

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
            // Encodes the current Password on every read and keeps nothing, so the value reflects
            // Password as it is when InitParams runs.
            get
            {
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
            }
        }

        #region .-------IApiReq成员-------

        /// <summary>
        /// Constant 338303.
        /// </summary>
        public int FunctionID
        {
            get {
                return 338303; 
            }
        }

        /// <summary>
        /// Set the properties before calling. Unset ints such as RequestNum go in as 0, and unset
        /// chars such as HedgeFlag go in as '\0'.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // user_token is field 1 here, so UserToken has to be the first value as well.
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("client_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // TYPE_RAW because the value is the encoded byte array, not text.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("futu_exch_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("futures_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("futu_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // entrust_bs, sort_direction and query_mode are TYPE_CHAR fields, at positions 12 to
            // 14.
            packer.AddField("entrust_bs", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("sort_direction", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("query_mode", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("request_num", T2PackerFieldType.TYPE_INT, 16000000, 4);
            // hedge_flag follows request_num as field 16, so HedgeFlag must follow RequestNum
            // among the values.
            packer.AddField("hedge_flag", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("futu_product_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Pairing is by position: value 8 is Pwd for password, value 16 is HedgeFlag for
            // hedge_flag, and value 18 is PositionStr for position_str. Reordering either list
            // alone sends values into the wrong fields.
            packer.AddValue(UserToken);
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(BranchNo);
            packer.AddValue(ClientId);
            packer.AddValue(FundAccount);
            // Pwd encodes Password here.
            packer.AddValue(Pwd);
            packer.AddValue(FutuExchType);
            packer.AddValue(FuturesAccount);
            packer.AddValue(FutuCode);
            packer.AddValue(EntrustBs);
            packer.AddValue(SortDirection);
            packer.AddValue(QueryMode);
            packer.AddValue(RequestNum);
            // HedgeFlag is at index 16, matching hedge_flag.
            packer.AddValue(HedgeFlag);
            packer.AddValue(FutuProductType);
            packer.AddValue(PositionStr);
        }
        #endregion
    }
}
