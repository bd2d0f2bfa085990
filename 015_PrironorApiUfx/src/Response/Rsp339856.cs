/*
 * Holds one row of the 历史成交查询 (historical trade) response and fills it from an IT2UnPacker. Parser
 * reads error_no and error_info first, then 21 fields in declaration order, starting with
 * position_str. Compared with Rsp339853's trade row, the properties here keep the futu_ prefixes
 * of their wire names: FutuExchType, FutuCode and FutuBusinessPrice. The row also adds
 * BusinessFlag and DeliverFare and has no option fields. Values are stored as returned by the
 * getters, with no checks.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 历史成交查询 
    /// </summary>
    public class Rsp339856 : IApiRsp
    {
        /// <summary>
        /// RequestID is not filled by Parser.
        /// </summary>
        public int RequestID { get; set; }
        public int ErrorNo { get; set; }
        public string ErrorInfo { get; set; }

        /// <summary>
        /// PositionStr is declared and read first here. The same position_str field is documented
        /// as 定位串 in Rsp339306.
        /// </summary>
        public string PositionStr { get; set; }
        /// <summary>
        /// 委托日期
        /// </summary>
        public int InitDate { get; set; }
        /// <summary>
        /// 合同序号
        /// </summary>
        public int SerialNo { get; set; }
        /// <summary>
        /// 交易市场
        /// </summary>
        public string FutuExchType { get; set; }
        /// <summary>
        /// 交易账号
        /// </summary>
        public string FuturesAccount { get; set; }
        /// <summary>
        /// 合约代码
        /// </summary>
        public string FutuCode { get; set; }
        /// <summary>
        /// 币种
        /// </summary>
        public string MoneyType { get; set; }
        /// <summary>
        /// 开平标志
        /// </summary>
        public char FuturesDirection { get; set; }
        /// <summary>
        /// 买卖方向
        /// </summary>
        public char EntrustBs { get; set; }
        /// <summary>
        /// 投机套保标志
        /// </summary>
        public char HedgeType { get; set; }
        /// <summary>
        /// 成交价格
        /// </summary>
        public double FutuBusinessPrice { get; set; }
        /// <summary>
        /// 每手股数
        /// </summary>
        public int AmountPerHand { get; set; }
        /// <summary>
        /// 成交标志
        /// </summary>
        public int BusinessFlag { get; set; }
        /// <summary>
        /// 成交时间
        /// </summary>
        public int BusinessTime { get; set; }
        /// <summary>
        /// 成交数量
        /// </summary>
        public int BusinessAmount { get; set; }
        /// <summary>
        /// 成交费用
        /// </summary>
        public double BusinessFare { get; set; }
        /// <summary>
        /// 平仓损益
        /// </summary>
        public double DropIncome { get; set; }
        /// <summary>
        /// 平仓浮动盈亏
        /// </summary>
        public double DropIncomeFloat { get; set; }
        /// <summary>
        /// 成交标识
        /// </summary>
        public string BusinessId { get; set; }
        /// <summary>
        /// 委托编号
        /// </summary>
        public int EntrustNo { get; set; }
        /// <summary>
        /// 交割费用
        /// </summary>
        public double DeliverFare { get; set; }


        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            ErrorNo = unPacker.GetInt("error_no");
            ErrorInfo = unPacker.GetStr("error_info");
            PositionStr = unPacker.GetStr("position_str");
            InitDate = unPacker.GetInt("init_date");
            SerialNo = unPacker.GetInt("serial_no");
            FutuExchType = unPacker.GetStr("futu_exch_type");
            FuturesAccount = unPacker.GetStr("futures_account");
            FutuCode = unPacker.GetStr("futu_code");
            MoneyType = unPacker.GetStr("money_type");
            FuturesDirection = unPacker.GetChar("futures_direction");
            EntrustBs = unPacker.GetChar("entrust_bs");
            HedgeType = unPacker.GetChar("hedge_type");
            FutuBusinessPrice = unPacker.GetDouble("futu_business_price");
            AmountPerHand = unPacker.GetInt("amount_per_hand");
            // BusinessFlag is an int read from business_flag, the same wire name Rsp339306 reads
            // into its own int BusinessFlag.
            BusinessFlag = unPacker.GetInt("business_flag");
            BusinessTime = unPacker.GetInt("business_time");
            BusinessAmount = unPacker.GetInt("business_amount");
            // BusinessFare is stored on its own. DeliverFare, read later from deliver_fare, is not
            // added to it here.
            BusinessFare = unPacker.GetDouble("business_fare");
            DropIncome = unPacker.GetDouble("drop_income");
            DropIncomeFloat = unPacker.GetDouble("drop_income_float");
            BusinessId = unPacker.GetStr("business_id");
            EntrustNo = unPacker.GetInt("entrust_no");
            DeliverFare = unPacker.GetDouble("deliver_fare");
        }
    }
}
