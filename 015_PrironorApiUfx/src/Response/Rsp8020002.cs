/*
 * Holds one account record, filled in Parser from named fields of an IT2UnPacker: branch, product
 * and investment accounts, trade unit, client, flags, open date and manager. Each value is copied
 * one to one with no checks. No error fields are read, so ErrorNo, ErrorInfo and RequestID keep
 * their defaults unless they are set outside Parser.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    public class Rsp8020002 : IApiRsp
    {
        public int RequestID { get; set; }

        public int ErrorNo { get; set; }

        public string ErrorInfo { get; set; }

        /// <summary>
        /// 分支合并号
        /// </summary>
        public int BranchNo { get; set; }

        /// <summary>
        /// 产品账户
        /// </summary>
        public string ProdAccount { get; set; }

        /// <summary>
        /// 产品名称
        /// </summary>
        public string ProductName { get; set; }

        /// <summary>
        /// 交易账户
        /// </summary>
        public string PtinvestAccount { get; set; }

        /// <summary>
        /// 理财账户
        /// </summary>
        public string AccountName { get; set; }

        /// <summary>
        /// 交易单元
        /// </summary>
        public string TradeUnit { get; set; }

        /// <summary>
        /// 资产属性
        /// </summary>
        public char AssetProp { get; set; }

        /// <summary>
        /// 客户名称
        /// </summary>
        public string ClientName { get; set; }

        /// <summary>
        /// 交易标志
        /// </summary>
        public char TradeFlag { get; set; }

        /// <summary>
        /// 开户日期
        /// </summary>
        public int OpenDate { get; set; }

        /// <summary>
        /// 产品经理
        /// </summary>
        public string ProdManager { get; set; }

        /// <summary>
        /// 交易单元状态
        /// </summary>
        public char PtunitStatus { get; set; }

        /// <summary>
        /// 快速账户标志
        /// </summary>
        public char PtQuickFlag { get; set; }

        /// <summary>
        /// The t2 argument is optional. Each line reads one wire field by name with the getter that
        /// matches the property type.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            BranchNo = unPacker.GetInt("branch_no");
            ProdAccount = unPacker.GetStr("prod_account");
            ProductName = unPacker.GetStr("product_name");
            // PtinvestAccount and AccountName come from separate keys, "ptinvest_account" and
            // "account_name". Nothing here relates one to the other.
            PtinvestAccount = unPacker.GetStr("ptinvest_account");
            AccountName = unPacker.GetStr("account_name");
            TradeUnit = unPacker.GetStr("trade_unit");
            // AssetProp, TradeFlag, PtunitStatus and PtQuickFlag are single-character codes read
            // with GetChar. Their meanings are not interpreted here.
            AssetProp = unPacker.GetChar("asset_prop");
            ClientName = unPacker.GetStr("client_name");
            TradeFlag = unPacker.GetChar("trade_flag");
            // OpenDate is read as an int, with no date conversion.
            OpenDate = unPacker.GetInt("open_date");
            ProdManager = unPacker.GetStr("prod_manager");
            PtunitStatus = unPacker.GetChar("ptunit_status");
            PtQuickFlag = unPacker.GetChar("pt_quick_flag");
        }
    }
}
