using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// "组合撤销委托"
    /// </summary>
    public class Req6501001 : IApiReq
    {
        /// <summary>
        /// 初始化构造函数，先挖个坑
        /// </summary>
        public Req6501001() { }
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
        /// 1-期货交易密码 2-资金密码
        /// 类型：char 最大长度：1 描述：566
        /// </summary>
         public char PasswordType { get; set; }

    	/// <summary>
        /// user_token
        /// 类型：string 最大长度：64 描述：4228
        /// </summary>
         public string UserToken { get; set; }

    	/// <summary>
        /// 交易单元
        /// 类型：string 最大长度：64 描述：4179
        /// </summary>
         public string TradeUnit { get; set; }

    	/// <summary>
        /// 批号
        /// 类型：int 最大长度：16 描述：578
        /// </summary>
         public int BatchNo { get; set; }

    	/// <summary>
        /// 查询记录数
        /// 不依赖于查询记录数，为了防止系统过载，系统每次批量最多处理配置的批量处理笔数，系统的批量处理笔数默认值为50
        /// 类型：int 最大长度：16 描述：7230
        /// </summary>
         public int RequestNum { get; set; }

    	/// <summary>
        /// 定位串
        /// 类型：string 最大长度：41 描述：7431
        /// </summary>
         public string PositionStr { get; set; }

        /// <summary>
        /// 加密字段
        /// </summary>
        public byte[] Pwd
        {
            // Pwd is derived from Password each time it is read and is never cached. Set Password
            // before packing.
            get
            {
                // The encoded bytes go into the raw "password" field. PasswordType tells the
                // counter which password this is: 1 for the futures trading password, 2 for the
                // fund password.
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(this.Password));
            }
        }
        
    	#region 请求参数
    	#endregion
    	#region 实现IApiReq接口
        /// <summary>
        /// 函数ID
        /// </summary>
        public int FunctionID { get { return 6501001; }  }


        /// <summary>
        /// 初始化参数
        /// </summary>
        /// <param name="packer">打包器</param>
        /// <param name="t2">回调接口</param>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // The values follow the field order one for one. batch_no sits between op_station and
            // branch_no, and password_type comes after user_token. Moving a single AddValue shifts
            // every later value into the wrong field. RequestNum and PositionStr page through the
            // batch.
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);        packer.AddField("op_entrust_way",T2PackerFieldType.TYPE_CHAR , 16000000, 4);        packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);        packer.AddField("batch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);        packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);        packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);        packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);        packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);        packer.AddField("password_type",T2PackerFieldType.TYPE_CHAR , 16000000, 4);        packer.AddField("request_num", T2PackerFieldType.TYPE_INT, 16000000, 4);        packer.AddField("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);        packer.AddValue(OpBranchNo);        packer.AddValue(OpEntrustWay);        packer.AddValue(OpStation);        packer.AddValue(BatchNo);        packer.AddValue(BranchNo);        packer.AddValue(OperatorNo);        packer.AddValue(Pwd);        packer.AddValue(UserToken);        packer.AddValue(PasswordType);        packer.AddValue(RequestNum);        packer.AddValue(PositionStr);        }

        #endregion
    }
}
