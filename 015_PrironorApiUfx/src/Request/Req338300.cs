using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 担保资产查询数据接收
    /// </summary>
    public class Req338300:IApiReq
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
        /// 分支机构
        /// 长度：4
        /// </summary>
        public int BranchNo { get; set; }

        /// <summary>
        /// 营业部代码
        /// 长度：20
        /// </summary>
        public string PtinvestAccount { get; set; }

        /// <summary>
        /// 资金帐号[过程]
        /// 长度：23
        /// </summary>
        public string FundAccount { get; set; }


        /// <summary>
        /// 币种代码
        /// 长度：3
        /// 人民币 CNY
        /// </summary>
        public string MoneyType { get; set; }

        /// <summary>
        /// 交易所类别
        /// 长度：6
        /// 中国期货 CFFEX
        /// 大连商品 DC
        /// 股指期货 IF
        ///  郑州商品 ZC
        /// 上海期货 SC
        /// 香港期货 HK
        /// 证券 STOCK
        /// </summary>
        public string ExchangeType { get; set; }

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
        /// 排序方向
        /// 长度：5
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
        /// 投机套保标志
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
            get
            {
                // Encryption runs each time this getter is read, using the current Password value.
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
            }
        }

        #region .-------IApiReq成员-------

        public int FunctionID
        {
            get {
                // This service number selects the collateral fund query on the gateway and must
                // match the eight fields packed below.
                return 338300; 
            }
        }

        public void InitParams(IT2Packer packer,IT2DataHandler t2 = null)
        {
            // Only these eight fields are sent for this request. The other properties of the class
            // are not packed by this method, so setting them has no effect on the packet.
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // This is a raw column because the value is the encrypted byte array, not the password
            // text.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("money_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Values follow the field order above one for one: BranchNo fills branch_no, Pwd fills
            // password, and MoneyType comes last to fill money_type.
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(BranchNo);
            packer.AddValue(FundAccount);
            // The encrypted bytes are packed in place of Password, so the plain password is not
            // sent.
            packer.AddValue(Pwd);
            packer.AddValue(UserToken);
            packer.AddValue(MoneyType);
        }

        #endregion
        
    }
}
