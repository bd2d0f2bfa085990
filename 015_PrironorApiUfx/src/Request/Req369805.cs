using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// "组合成分股修改"
    /// </summary>
    public class Req369805 : IApiReq
    {
        /// <summary>
        /// 初始化构造函数，先挖个坑
        /// </summary>
        public Req369805() { }
    	/// <summary>
        /// 请求序列，不需要设置，api内部自动生成
        /// </summary>
        public int RequestID { get; set; }

    	/// <summary>
        /// 操作分支机构
        /// 类型：int 最大长度：10 描述：15
        /// </summary>
         public int OpBranchNo { get; set; }

    	/// <summary>
        /// 操作委托方式
        /// 1-柜台委托
        /// 2-电话委托
        /// 3-文件单委托
        /// 4-广播委托
        /// 5-DBF格式读取委托
        /// 6-磁盘接口方式委托
        /// 7-第三方软件委托
        /// 8-网关交易
        /// 9-手持终端委托
        /// 0-其它方式委托
        /// 类型：char 最大长度：1 描述：11
        /// </summary>
         public char OpEntrustWay { get; set; }

    	/// <summary>
        /// 操作站点，一般为MAC+IP地址等
        /// 类型：string 最大长度：128 描述：12
        /// </summary>
         public string OpStation { get; set; }

    	/// <summary>
        /// 分支机构
        /// 类型：int 最大长度：10 描述：15
        /// </summary>
         public int BranchNo { get; set; }

    	/// <summary>
        /// 操作员代码
        /// 类型：string 最大长度：32 描述：13
        /// </summary>
         public string OperatorNo { get; set; }

    	/// <summary>
        /// 加密口令
        /// 需要id为19803的函数进行登录加密
        /// 类型：raw 最大长度：128 描述：36
        /// </summary>
         public string Password { get; set; }

    	/// <summary>
        /// 口令类型
        /// 1-期货交易密码
        /// 2-资金密码
        /// 类型：char 最大长度：1 描述：566
        /// </summary>
         public char PasswordType { get; set; }

    	/// <summary>
        /// user_token
        /// 类型：string 最大长度：64 描述：4228
        /// </summary>
         public string UserToken { get; set; }

    	/// <summary>
        /// 模型代码
        /// 类型：string 最大长度：32 描述：2025
        /// </summary>
         public string ModelCode { get; set; }

    	/// <summary>
        /// 交易所类型
        /// 类型：string 最大长度：2 描述：3601
        /// </summary>
         public string ExchangeType { get; set; }

    	/// <summary>
        /// 证券代码
        /// 类型：string 最大长度：12 描述：6019
        /// </summary>
         public string StockCode { get; set; }

    	/// <summary>
        /// 证券数量
        /// 类型：double 最大长度：16 描述：1918
        /// </summary>
         public double Amount { get; set; }

        /// <summary>
        /// 加密字段
        /// </summary>
        public byte[] Pwd
        {
            // Pwd is recomputed from Password every time it is read.
            get
            {
                // These bytes are sent as the raw "password" field. PasswordType tells the counter
                // which password they encode.
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(this.Password));
            }
        }
        
    	#region 请求参数
    	#endregion
    	#region 实现IApiReq接口
        /// <summary>
        /// 函数ID
        /// </summary>
        public int FunctionID { get { return 369805; }  }


        /// <summary>
        /// 初始化参数
        /// </summary>
        /// <param name="packer">打包器</param>
        /// <param name="t2">回调接口</param>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // The values follow the fields in order: model_code, exchange_type, stock_code, then
            // amount as a double. Reordering any AddValue misassigns every value after it.
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);        packer.AddField("op_entrust_way",T2PackerFieldType.TYPE_CHAR , 16000000, 4);        packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);        packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);        packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);        packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);        packer.AddField("password_type",T2PackerFieldType.TYPE_CHAR , 16000000, 4);        packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);        packer.AddField("model_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);        packer.AddField("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);        packer.AddField("stock_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);        packer.AddField("amount", T2PackerFieldType.TYPE_DOUBLE, 16000000, 4);        packer.AddValue(OpBranchNo);        packer.AddValue(OpEntrustWay);        packer.AddValue(OpStation);        packer.AddValue(BranchNo);        packer.AddValue(OperatorNo);        packer.AddValue(Pwd);        packer.AddValue(PasswordType);        packer.AddValue(UserToken);        packer.AddValue(ModelCode);        packer.AddValue(ExchangeType);        packer.AddValue(StockCode);        packer.AddValue(Amount);        }

        #endregion
    }
}
