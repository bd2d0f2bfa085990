/*
 * Builds the request for function 8020009, a query of the day's order details that leaves out
 * non-trade entrusts. InitParams declares twenty-four fields on the packer, then adds twenty-four
 * values in the same order to produce one row. The first eight fields are the shared operator and
 * password header. The rest are account and filter fields, including a business serial number for
 * an exact lookup, dates and a position string. RequestID is not packed.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Extend;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 功能号：8020009
    /// 功能描述：当日委托明细查询（不包含非交易委托）
    /// 接口编码：T2RequestMng020009
    /// </summary>
    public class Req8020009 : IApiReq
    {
        /// <summary>
        /// 请求编号(非组包内容)
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 操作分支机构(数量为1)
        /// </summary>
        public int OpBranchNo { get; set; }

        /// <summary>
        /// 操作台类型0-控台用户1-网上交易2-WEB交易(数量为1)
        /// </summary>
        public char OpEntrustWay { get; set; }

        /// <summary>
        /// 操作站点(数量为1)
        /// </summary>
        public string OpStation { get; set; }

        /// <summary>
        /// 操作分支机构(数量为1)
        /// </summary>
        public int BranchNo { get; set; }

        /// <summary>
        /// 操作员代码(数量为1)
        /// </summary>
        public string OperatorNo { get; set; }

        /// <summary>
        /// 密码类型0-资金密码1-交易密码3-账户密码5-通讯密码(数量为1)
        /// </summary>
        public char PasswordType { get; set; }

        /// <summary>
        /// 用户密码(数量为1)
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// 用户令牌(数量为1)
        /// </summary>
        public string UserToken { get; set; }

        /// <summary>
        /// 交易单元(数量为1)
        /// </summary>
        public string TradeUnit { get; set; }

        /// <summary>
        /// 交易员代码(数量为1)
        /// </summary>
        public string TraderId { get; set; }

        /// <summary>
        /// 产品账号(数量为1)
        /// </summary>
        public string ProdAccount { get; set; }

        /// <summary>
        /// 券商代码(数量为1)
        /// </summary>
        public string BrokerId { get; set; }

        /// <summary>
        /// 平台类别(数量为1)
        /// </summary>
        public char AccessPlatType { get; set; }

        /// <summary>
        /// 资金账号(数量为1)
        /// </summary>
        public string FundAccount { get; set; }

        /// <summary>
        /// 请求数量(数量为1)
        /// </summary>
        public int RequestNum { get; set; }

        /// <summary>
        /// 排序方向0或空-正序按委托日期+委托序号排1-倒序按委托日期+委托序号排2-正序按recordno排3-倒序按recordno排(数量为1)
        /// </summary>
        public char SortDirection { get; set; }

        /// <summary>
        /// 查询对象类型0：一账通客户(并非所有柜台支持)1-交易员ID3-对应各个柜台上的交易账号(默认值)(数量为1)
        /// </summary>
        public char RoleType { get; set; }

        /// <summary>
        /// 业务序号-精确查询(数量为1)
        /// </summary>
        public int BusinessSerialNo { get; set; }

        /// <summary>
        /// 产品组合代码(数量为1)
        /// </summary>
        public string PtcombiNo { get; set; }

        /// <summary>
        /// 投科目代码(数量为1)
        /// </summary>
        public string FutuCode { get; set; }

        /// <summary>
        /// 交易所类型(数量为1)
        /// </summary>
        public string ExchangeType { get; set; }

        /// <summary>
        /// 开始日期(数量为1)
        /// </summary>
        public int BeginDate { get; set; }

        /// <summary>
        /// 结束日期(数量为1)
        /// </summary>
        public int EndDate { get; set; }

        /// <summary>
        /// 定位串(数量为1)
        /// </summary>
        public string PositionStr { get; set; }

        // 编码后字段
        public byte[] Pwd => Prironor.Api.Ufx.Impl.Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));

        /// <summary>
        /// 执行功能号
        /// </summary>
        public int FunctionID { get { return 8020009; } }

        /// <summary>
        /// 打包参数
        /// </summary>
        /// <param name="packer"></param>
        /// <param name="t2"></param>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // Every field is declared before any value is added, all with the same two trailing
            // arguments.
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            // Raw type because the value sent is the encoded byte array from Pwd, not the Password
            // text.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // The field list differs from the 8020008 request. It drops weave_type, arbit_code,
            // entrust_no, direct_no, entrust_serial_no, en_entrust_status and entrust_type, and it
            // adds business_serial_no. Copying code between the two classes has to keep that
            // difference.
            packer.AddField("trade_unit", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("trader_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("prod_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("broker_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // access_plat_type is a single char, while broker_id and fund_account around it are
            // strings.
            packer.AddField("access_plat_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("request_num", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("sort_direction", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("role_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            // business_serial_no is an int, so leaving BusinessSerialNo unset sends 0.
            packer.AddField("business_serial_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("ptcombi_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("futu_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("begin_date", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("end_date", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);

            // Values follow the declaration order exactly, so a property added to one list without
            // the other leaves the two lists out of step from that point on.
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(BranchNo);
            packer.AddValue(OperatorNo);
            packer.AddValue(PasswordType);
            // Pwd is evaluated here, running Password through Tool.PwdString2Byte and
            // Crypto.EncodeExCSharp at call time.
            packer.AddValue(Pwd);
            packer.AddValue(UserToken);
            packer.AddValue(TradeUnit);
            packer.AddValue(TraderId);
            packer.AddValue(ProdAccount);
            packer.AddValue(BrokerId);
            packer.AddValue(AccessPlatType);
            packer.AddValue(FundAccount);
            // RequestNum goes out as given, or 0 if it was never set.
            packer.AddValue(RequestNum);
            // SortDirection is a single char code. By the property's own codes, '3' asks for
            // reverse order by record number, and an unset value is sent as '\0'.
            packer.AddValue(SortDirection);
            packer.AddValue(RoleType);
            // BusinessSerialNo sits between RoleType and PtcombiNo, matching the position of
            // business_serial_no in the declarations.
            packer.AddValue(BusinessSerialNo);
            packer.AddValue(PtcombiNo);
            packer.AddValue(FutuCode);
            packer.AddValue(ExchangeType);
            // Dates are plain ints, passed without conversion or range check.
            packer.AddValue(BeginDate);
            packer.AddValue(EndDate);
            // PositionStr is last, to match the final position_str declaration.
            packer.AddValue(PositionStr);
        }
    }
}
