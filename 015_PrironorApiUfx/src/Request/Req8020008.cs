/*
 * Builds the request for function 8020008, a query of the day's orders that leaves out non-trade
 * entrusts. InitParams declares thirty fields on the packer, then adds thirty values in the same
 * order, so the packer holds one row. Its columns are the operator and password header, followed
 * by filters such as accounts, order numbers, status, exchange, dates and a position string.
 * RequestID is kept on the object but not packed, and the password is sent only as the encoded
 * bytes from Pwd.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Extend;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 功能号：8020008
    /// 功能描述：当日委托查询（不包含非交易委托）
    /// 接口编码：T2RequestMng020008
    /// </summary>
    public class Req8020008 : IApiReq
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
        /// 证券组合形态0-全部(单一委托)1-证券组合首单2-证券组合非首单3-一揽子组合首单4-一揽子组合非首单(数量为1)
        /// </summary>
        public char WeaveType { get; set; }

        /// <summary>
        /// 排序方向0或空-正序按委托日期+委托序号排1-倒序按委托日期+委托序号排2-正序按reserve字段排3-倒序按reserve字段排(数量为1)
        /// </summary>
        public char SortDirection { get; set; }

        /// <summary>
        /// 查询对象类型0：一账通客户(并非所有柜台支持)1-交易员ID3-对应各个柜台上的交易账号(默认值)(数量为1)
        /// </summary>
        public char RoleType { get; set; }

        /// <summary>
        /// 套利代码(数量为1)
        /// </summary>
        public string ArbitCode { get; set; }

        /// <summary>
        /// 委托编号(数量为1)
        /// </summary>
        public int EntrustNo { get; set; }

        /// <summary>
        /// 委托方向(数量为1)
        /// </summary>
        public int DirectNo { get; set; }

        /// <summary>
        /// 委托流水号(数量为1)
        /// </summary>
        public int EntrustSerialNo { get; set; }

        /// <summary>
        /// 产品组合代码(数量为1)
        /// </summary>
        public string PtcombiNo { get; set; }

        /// <summary>
        /// 投科目代码(数量为1)
        /// </summary>
        public string FutuCode { get; set; }

        /// <summary>
        /// 合同状态(数量为1)
        /// </summary>
        public string EnEntrustStatus { get; set; }

        /// <summary>
        /// 委托类别(数量为1)
        /// </summary>
        public char EntrustType { get; set; }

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
        public int FunctionID { get { return 8020008; } }

        /// <summary>
        /// 打包参数
        /// </summary>
        /// <param name="packer"></param>
        /// <param name="t2"></param>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // The declaration list is complete before the first AddValue, and every field shares
            // the same two trailing arguments.
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            // Raw rather than string, because the value supplied for it is the encoded byte array
            // from Pwd.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // The query filters start at trade_unit; the eight fields before it match the header
            // used by the other requests shown.
            packer.AddField("trade_unit", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("trader_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("prod_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("broker_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("access_plat_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // request_num is an int count and position_str is a string. Both are passed through as
            // set, with no default applied here.
            packer.AddField("request_num", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("weave_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("sort_direction", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("role_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("arbit_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // entrust_no, direct_no and entrust_serial_no are ints, so leaving them unset sends 0.
            packer.AddField("entrust_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("direct_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("entrust_serial_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("ptcombi_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("futu_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // en_entrust_status is a string field, unlike single-char fields such as entrust_type,
            // so it can carry more than one character.
            packer.AddField("en_entrust_status", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("entrust_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("begin_date", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("end_date", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);

            // Values are added in the declared order. With thirty fields, putting a property one
            // slot off lines every later value up with the next field's declaration.
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(BranchNo);
            packer.AddValue(OperatorNo);
            packer.AddValue(PasswordType);
            // Pwd encodes Password at the moment it is read, so Password must be set before
            // InitParams is called.
            packer.AddValue(Pwd);
            packer.AddValue(UserToken);
            packer.AddValue(TradeUnit);
            packer.AddValue(TraderId);
            packer.AddValue(ProdAccount);
            packer.AddValue(BrokerId);
            packer.AddValue(AccessPlatType);
            packer.AddValue(FundAccount);
            // An unset RequestNum is sent as 0, the int default, because nothing here substitutes
            // another count.
            packer.AddValue(RequestNum);
            // WeaveType, SortDirection and RoleType are chars that each take a single code. For
            // example, SortDirection = '1' asks for descending order by entrust date plus
            // sequence, and an unset char goes out as '\0'.
            packer.AddValue(WeaveType);
            packer.AddValue(SortDirection);
            packer.AddValue(RoleType);
            packer.AddValue(ArbitCode);
            // EntrustNo, DirectNo and EntrustSerialNo follow in that order to match the three int
            // declarations.
            packer.AddValue(EntrustNo);
            packer.AddValue(DirectNo);
            packer.AddValue(EntrustSerialNo);
            packer.AddValue(PtcombiNo);
            packer.AddValue(FutuCode);
            packer.AddValue(EnEntrustStatus);
            packer.AddValue(EntrustType);
            packer.AddValue(ExchangeType);
            // BeginDate and EndDate are passed as ints unchanged; nothing here checks that
            // BeginDate is not after EndDate.
            packer.AddValue(BeginDate);
            packer.AddValue(EndDate);
            // PositionStr is the last value, matching position_str as the final declared field.
            packer.AddValue(PositionStr);
        }
    }
}
