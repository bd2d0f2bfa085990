/*
 * Collects session, account and filter fields and writes them into a T2 packer as the body of
 * query 338302. InitParams declares sixteen fields, beginning with user_token, then appends
 * sixteen values in the same order. Pwd supplies the password as encoded bytes. FunctionID is
 * fixed at 338302, and RequestID is not packed.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.T2Conn;
namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 期货方向报价成交查询
    /// </summary>
    public class Req338302:IApiReq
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
        /// 资金帐号[过程]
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
        /// 委托编号
        /// 长度：4
        /// </summary>
        public int EntrustNo { get; set; }

        /// <summary>
        /// 查询模式
        /// 长度：1
        /// </summary>
        public char QueryMode { get; set; }

        /// <summary>
        /// 排序方向
        /// 长度：5
        /// </summary>
        public char SortDirection { get; set; }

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
            // Computed on each read from Password, through Tool.PwdString2Byte and then
            // Crypto.EncodeExCSharp.
            get
            {
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
            }
        }

        #region .-------IApiReq成员-------

        /// <summary>
        /// The same value for every instance.
        /// </summary>
        public int FunctionID
        {
            get {
                return 338302; 
            }
        }

        /// <summary>
        /// Every property is read during this call, so set them first; an unset EntrustNo or
        /// RequestNum goes in as 0.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // The sixteen declarations precede all values, and their order is the order the values
            // must follow.
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("client_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Declared TYPE_RAW since the value is the byte array from Pwd.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("futu_exch_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("futures_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("futu_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("entrust_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            // query_mode and sort_direction are both TYPE_CHAR, matching their char properties, at
            // positions 13 and 14.
            packer.AddField("query_mode", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("sort_direction", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("request_num", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Values match fields by index alone: UserToken is value 1 for user_token, Pwd is
            // value 8 for password, and PositionStr is value 16 for position_str. A field added
            // above needs its value at the same index below.
            packer.AddValue(UserToken);
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(BranchNo);
            packer.AddValue(ClientId);
            packer.AddValue(FundAccount);
            packer.AddValue(Pwd);
            packer.AddValue(FutuExchType);
            packer.AddValue(FuturesAccount);
            packer.AddValue(FutuCode);
            packer.AddValue(EntrustNo);
            // QueryMode is value 13, lining up with query_mode.
            packer.AddValue(QueryMode);
            packer.AddValue(SortDirection);
            packer.AddValue(RequestNum);
            packer.AddValue(PositionStr);
        }
        #endregion
    }
}
