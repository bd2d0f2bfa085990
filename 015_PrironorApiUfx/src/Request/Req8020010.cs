/*
 * Builds the request for function 8020010, a query of non-trade entrusts that leaves out the day's
 * fills. InitParams declares fifteen fields on the packer, then adds fifteen values in the same
 * order as one row. The row holds the shared operator and password header, then trader, product,
 * broker, platform and fund account identifiers, a request count and a position string. Unlike the
 * 8020008 and 8020009 requests, it sends no trade_unit, sort, date or exchange fields. RequestID
 * is not packed.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Extend;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 功能号：8020010
    /// 功能描述：非交易委托查询，不包含当天成交
    /// 接口编码：T2RequestMng020010
    /// </summary>
    public class Req8020010 : IApiReq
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
        /// 定位串(数量为1)
        /// </summary>
        public string PositionStr { get; set; }

        // 编码后字段
        public byte[] Pwd => Prironor.Api.Ufx.Impl.Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));

        /// <summary>
        /// 执行功能号
        /// </summary>
        public int FunctionID { get { return 8020010; } }

        /// <summary>
        /// 打包参数
        /// </summary>
        /// <param name="packer"></param>
        /// <param name="t2"></param>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // Declarations come first and share the same two trailing arguments; the packer gets
            // no values until all fifteen names and types exist.
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            // Raw type because the value added for it is the encoded byte array from Pwd.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // trader_id follows user_token directly here, since this request has no trade_unit
            // field.
            packer.AddField("trader_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("prod_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("broker_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("access_plat_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("request_num", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);

            // Values are added in declaration order, and each property stays at the index of its
            // field name.
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(BranchNo);
            packer.AddValue(OperatorNo);
            packer.AddValue(PasswordType);
            // Reading Pwd encodes the current Password, so the password must be set before
            // InitParams runs.
            packer.AddValue(Pwd);
            packer.AddValue(UserToken);
            packer.AddValue(TraderId);
            packer.AddValue(ProdAccount);
            packer.AddValue(BrokerId);
            // AccessPlatType is a char and is sent as '\0' when left unset.
            packer.AddValue(AccessPlatType);
            packer.AddValue(FundAccount);
            // RequestNum is an int and is sent as 0 when left unset.
            packer.AddValue(RequestNum);
            // PositionStr is the last value, pairing with the final position_str declaration.
            packer.AddValue(PositionStr);
        }
    }
}
