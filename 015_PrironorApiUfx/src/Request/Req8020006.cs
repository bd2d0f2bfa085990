/*
 * Builds the request for function 8020006, a query of entrusted security information over a date
 * range. InitParams first declares fourteen named, typed fields on the packer, then adds one value
 * for each in the same order to form a single row. The first eight fields are the operator and
 * password header that the other requests here also use. The last six carry the account, dates,
 * currency, total mode and language. RequestID is not packed.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Extend;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 功能号：8020006
    /// 功能描述：委托证券信息查询
    /// 接口编码：T2RequestMng020006
    /// </summary>
    public class Req8020006 : IApiReq
    {
        /// <summary>
        /// 请求编号(非组包内容)
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 操作分支机构
        /// </summary>
        public int OpBranchNo { get; set; }

        /// <summary>
        /// 操作台类型0-控台用户1-网上交易2-WEB交易(数量为1)
        /// </summary>
        public char OpEntrustWay { get; set; }

        /// <summary>
        /// 操作站点
        /// </summary>
        public string OpStation { get; set; }

        /// <summary>
        /// 操作员分支机构
        /// </summary>
        public int BranchNo { get; set; }

        /// <summary>
        /// 操作员代码
        /// </summary>
        public string OperatorNo { get; set; }

        /// <summary>
        /// 密码类型0-资金密码1-交易密码3-账户密码5-通迅密码,默认值2
        /// </summary>
        public char PasswordType { get; set; }

        /// <summary>
        /// 用户密码
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// 用户令牌
        /// </summary>
        public string UserToken { get; set; }

        /// <summary>
        /// 资金帐号
        /// </summary>
        public string TraderAccount { get; set; }

        /// <summary>
        /// 开始日期
        /// </summary>
        public int BeginDate { get; set; }

        /// <summary>
        /// 截至日期
        /// </summary>
        public int EndDate { get; set; }

        /// <summary>
        /// 币种，默认值RMB
        /// </summary>
        public string MoneyType { get; set; }

        /// <summary>
        /// 合计方式0-合计1-明细
        /// </summary>
        public char TotalType { get; set; }

        /// <summary>
        /// 语言类型
        /// </summary>
        public string LanguageType { get; set; }

        // 编码后字段
        public byte[] Pwd => Prironor.Api.Ufx.Impl.Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));

        /// <summary>
        /// 执行功能号
        /// </summary>
        public int FunctionID { get { return 8020006; } }

        /// <summary>
        /// 打包参数
        /// </summary>
        /// <param name="packer"></param>
        /// <param name="t2"></param>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // All declarations come before the first AddValue, and each field uses the same two
            // trailing arguments.
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            // Declared as raw because its value is the encoded byte array from Pwd rather than the
            // Password string.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Fields from trader_account on are specific to this query and follow the shared
            // header fields.
            packer.AddField("trader_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("begin_date", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("end_date", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("money_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("total_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("language_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);

            // Values are added in the same order as the declarations above, so each property must
            // stay at the position of its field name. A property left unset goes in as its type
            // default: 0 for an int, '\0' for a char and null for a string.
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(BranchNo);
            packer.AddValue(OperatorNo);
            packer.AddValue(PasswordType);
            // Pwd is recomputed from Password on every read, so the encoded bytes reflect Password
            // as it stands when InitParams runs.
            packer.AddValue(Pwd);
            packer.AddValue(UserToken);
            packer.AddValue(TraderAccount);
            // BeginDate and EndDate are plain ints, passed through unchanged with no range check
            // here.
            packer.AddValue(BeginDate);
            packer.AddValue(EndDate);
            packer.AddValue(MoneyType);
            packer.AddValue(TotalType);
            packer.AddValue(LanguageType);
        }
    }
}
