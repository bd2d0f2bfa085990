/*
 * Collects account, session and filter fields and writes them into a T2 packer as the body of
 * query 338304. InitParams declares fifteen fields and then appends fifteen values in matching
 * order. Pwd supplies the password as encoded bytes. Only the properties named in those calls
 * reach the packer, together with the derived Pwd.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Extend;
namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 期货可开仓量查询
    /// </summary>
    public class Req338304:IApiReq
    {
        #region -----接口参数-----
        /// <summary>
        /// Request ID：用于响应返回值的匹配
        /// </summary>
        public int RequestID { get; set; }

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
        /// 操作员代码[过程]
        /// 长度：11
        /// </summary>
        public string OperatorNo { get; set; }

        /// <summary>
        /// 前台会话标识[过程]
        /// 长度：64
        /// </summary>
        public string UserToken { get; set; }

        /// <summary>
        /// 交易单元
        /// 长度：6
        /// </summary>
        public string TradeUnit { get; set; }

        /// <summary>
        /// 交易所类别
        /// 长度：6
        /// </summary>
        public string ExchangeType { get; set; }

        /// <summary>
        /// 期货代码
        /// 长度：15
        /// </summary>
        public string FutuCode { get; set; }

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
        /// 费用类别
        /// 长度：1
        /// </summary>
        public char FutufareType { get; set; }

        /// <summary>
        /// 期货代码类别
        /// 长度：1
        /// </summary>
        public string FutucodeType { get; set; }

        /// <summary>
        /// 买卖标志
        /// 长度：1
        /// </summary>
        public char EntrustBs { get; set; }

        /// <summary>
        /// 期货品种类型
        /// 长度：1
        /// </summary>
        public char FutuProductType { get; set; }


        /// <summary>
        /// 资金密码
        /// 长度：32
        /// </summary>
        public string Password { get; set; }
        #endregion

        

        /// <summary>
        /// 密码处理
        /// </summary>
        public byte[] Pwd
        {
            // Rebuilt from Password on each read: Tool.PwdString2Byte gives bytes, and
            // Crypto.EncodeExCSharp encodes them.
            get
            {
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
            }
        }

        #region .-------IApiReq成员-------

        /// <summary>
        /// Always 338304.
        /// </summary>
        public int FunctionID
        {
            get {
                return 338304; 
            }
        }

        /// <summary>
        /// Properties are read during this call, so set them first; unset ints go in as 0 and unset
        /// chars as '\0'.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // op_branch_no leads here, and user_token comes eighth, right after password; the
            // values below keep that order.
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("client_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // TYPE_RAW, because the value is Pwd's byte array.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("futufare_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            // futucode_type is TYPE_STRING because FutucodeType is a string, while futufare_type
            // just above is TYPE_CHAR.
            packer.AddField("futucode_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("futu_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("entrust_bs", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("futu_product_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("request_num", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Values pair with fields only by position: value 7 is Pwd for password, value 8 is
            // UserToken for user_token, and value 15 is PositionStr for position_str. Changing one
            // list without the other misplaces every later value.
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(BranchNo);
            packer.AddValue(ClientId);
            packer.AddValue(FundAccount);
            packer.AddValue(Pwd);
            // UserToken must stay right after Pwd to match user_token.
            packer.AddValue(UserToken);
            packer.AddValue(FutufareType);
            packer.AddValue(FutucodeType);
            packer.AddValue(FutuCode);
            packer.AddValue(EntrustBs);
            packer.AddValue(FutuProductType);
            packer.AddValue(RequestNum);
            packer.AddValue(PositionStr);
        }
        #endregion
    }
}
