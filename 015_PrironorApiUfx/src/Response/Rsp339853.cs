/*
 * Holds one row of the 成交流水查询 (trade flow) response and fills it from an IT2UnPacker. Parser reads
 * error_no and error_info into the IApiRsp members, then 23 trade fields in declaration order,
 * each with the getter that matches its property type. Price and market come from
 * futu_business_price and futu_exch_type, so BusinessPrice and ExchangeType have names that differ
 * from their wire fields. The option-related fields are read on every row, alongside the rest,
 * with no branching on product type.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 成交流水查询
    /// </summary>
    public class Rsp339853 : IApiRsp
    {
        /// <summary>
        /// RequestID is left unassigned by Parser; ErrorNo and ErrorInfo are filled first.
        /// </summary>
        public int RequestID { get; set; }
        public int ErrorNo { get; set; }
        public string ErrorInfo { get; set; }

        /// <summary>
        /// 委托日期
        /// </summary>
        public int InitDate { get; set; }
        /// <summary>
        /// 合同序号
        /// </summary>
        public int SerialNo { get; set; }
        /// <summary>
        /// 委托编号
        /// </summary>
        public int EntrustNo { get; set; }
        /// <summary>
        /// 交易市场
        /// </summary>
        public string ExchangeType { get; set; }
        /// <summary>
        /// 交易账号
        /// </summary>
        public string FuturesAccount { get; set; }
        /// <summary>
        /// 合约代码
        /// </summary>
        public string Code { get; set; }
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
        /// 成交价格
        /// </summary>
        public double BusinessPrice { get; set; }
        /// <summary>
        /// 每手股数
        /// </summary>
        public int AmountPerHand { get; set; }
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
        /// 期权交易品种
        /// </summary>
        public char FutuProductType { get; set; }
        /// <summary>
        /// 期权类型
        /// </summary>
        public char FoptType { get; set; }
        /// <summary>
        /// 执行价格
        /// </summary>
        public double ExercisePrice { get; set; }
        /// <summary>
        /// 标的期货交易所期权代码
        /// </summary>
        public string UnderlyingCode { get; set; }
        /// <summary>
        /// PositionStr is filled from position_str, the field Rsp339306 documents as 定位串.
        /// </summary>
        public string PositionStr { get; set; }
        /// <summary>
        /// 投机套保标志
        /// </summary>
        public char HedgeType { get; set; }


        /// <summary>
        /// Parser overwrites every property except RequestID on each call. It reads entrust_no and
        /// business_id under the same wire names that Rsp339852 and Rsp339306 use.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            ErrorNo = unPacker.GetInt("error_no");
            ErrorInfo = unPacker.GetStr("error_info");
            InitDate = unPacker.GetInt("init_date");
            SerialNo = unPacker.GetInt("serial_no");
            EntrustNo = unPacker.GetInt("entrust_no");
            ExchangeType = unPacker.GetStr("futu_exch_type");
            FuturesAccount = unPacker.GetStr("futures_account");
            Code = unPacker.GetStr("futu_code");
            MoneyType = unPacker.GetStr("money_type");
            FuturesDirection = unPacker.GetChar("futures_direction");
            EntrustBs = unPacker.GetChar("entrust_bs");
            // BusinessPrice is read from futu_business_price, whereas Rsp339306 reads its
            // BusinessPrice from business_price.
            BusinessPrice = unPacker.GetDouble("futu_business_price");
            AmountPerHand = unPacker.GetInt("amount_per_hand");
            BusinessTime = unPacker.GetInt("business_time");
            BusinessAmount = unPacker.GetInt("business_amount");
            BusinessFare = unPacker.GetDouble("business_fare");
            // DropIncome and DropIncomeFloat are two separate doubles, one per wire field. Neither
            // is derived from the other, nor from BusinessPrice or BusinessAmount.
            DropIncome = unPacker.GetDouble("drop_income");
            DropIncomeFloat = unPacker.GetDouble("drop_income_float");
            BusinessId = unPacker.GetStr("business_id");
            FutuProductType = unPacker.GetChar("futu_product_type");
            FoptType = unPacker.GetChar("fopt_type");
            ExercisePrice = unPacker.GetDouble("exercise_price");
            UnderlyingCode = unPacker.GetStr("underlying_code");
            PositionStr = unPacker.GetStr("position_str");
            HedgeType = unPacker.GetChar("hedge_type");
        }
    }
}
