using Prironor.DataModel.Common;

namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// Broker reply row for one open-position detail of a futures account. ErrorNo and ErrorInfo
    /// carry the reply status for the request named by RequestID, and PositionStr is the cursor the
    /// broker returns for fetching the next page of rows.
    /// </summary>
    public class RspFutuQryHoldDetail
    {
        /// <summary>
        /// 请求ID
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        /// 错误号
        /// </summary>
        public int ErrorNo { get; set; }
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo { get; set; }
        /// <summary>
        /// 委托日期
        /// </summary>
        public int OpenDate { get; set; }
        /// <summary>
        /// 委托号
        /// </summary>
        public int SerialNo { get; set; }
        /// <summary>
        /// 营业部代码
        /// </summary>
        public int BranchNo { get; set; }
        /// <summary>
        /// 交易所类型
        /// </summary>
        public string ExchangeType { get; set; }
        /// <summary>
        /// 交易代码
        /// </summary>
        public string FutuCode { get; set; }
        /// <summary>
        /// 买卖类型
        /// </summary>
        public char EntrustBs { get; set; }
        /// <summary>
        /// 投机套保
        /// </summary>
        public char HedgeType { get; set; }
        /// <summary>
        /// 币种
        /// </summary>
        public string MoneyType { get; set; }
        /// <summary>
        /// 今年初总持仓
        /// </summary>
        public int BeginAmount { get; set; }
        /// <summary>
        /// 当前持仓量
        /// </summary>
        public int CurrentAmount { get; set; }
        /// <summary>
        /// 今成交持仓变动数量
        /// </summary>
        public int BusinessAmount { get; set; }
        /// <summary>
        /// 建仓均价
        /// </summary>
        public double FutuOpenPrice { get; set; }
        /// <summary>
        /// 平仓均价
        /// </summary>
        public double SquarePrice { get; set; }
        /// <summary>
        /// 持仓保证金
        /// </summary>
        public double HoldMargin { get; set; }
        /// <summary>
        /// 累计平仓盈亏 期货公司准	
        /// </summary>
        public double HoldIncome { get; set; }
        /// <summary>
        /// 平仓盈亏   累计按市价核算的盈亏
        /// </summary>
        public double HoldIncomeFloat { get; set; }
        /// <summary>
        /// 原有未减量
        /// </summary>
        public double PreDropAmount { get; set; }
        /// <summary>
        /// 当前减量
        /// </summary>
        public int DropAmount { get; set; }
        /// <summary>
        /// 减量保证金
        /// </summary>
        public double DropBalance { get; set; }
        /// <summary>
        /// 成交识号
        /// </summary>
        public string BusinessId { get; set; }
        /// <summary>
        /// 每手金额
        /// </summary>
        public double AmountPerHand { get; set; }
        /// <summary>
        /// 每手保证金
        /// </summary>
        public double MarginPerHand { get; set; }
        /// <summary>
        /// 组合持仓号
        /// </summary>
        public string ArbitholdId { get; set; }
        /// <summary>
        /// 返回数据集
        /// </summary>
        public string PositionStr { get; set; }
        /// <summary>
        /// 交易编码
        /// </summary>
        public string FuturesAccount { get; set; }
        /// <summary>
        /// 交易代码类别
        /// </summary>
        public string FutucodeType { get; set; }
        /// <summary>
        /// 年初总保证金
        /// </summary>
        public double BeginHoldMargin { get; set; }
        /// <summary>
        /// 年初总交易所收取的保证金
        /// </summary>
        public double BeginExchHoldMargin { get; set; }
        /// <summary>
        /// 交易所保证金
        /// </summary>
        public double ExchHoldMargin { get; set; }
        /// <summary>
        /// 减量平仓盈亏
        /// </summary>
        public double DropIncome { get; set; }
        /// <summary>
        /// 平仓盈亏   累计按市价核算的盈亏
        /// </summary>
        public double RealHoldIncome { get; set; }
        /// <summary>
        /// 平仓盈亏   累计按市价核算的盈亏
        /// </summary>
        public double RealHoldIncomeFloat { get; set; }
        /// <summary>
        /// 释放原有保证金
        /// </summary>
        public double OldUnfrozenMargin { get; set; }
        /// <summary>
        /// 释放新保证金
        /// </summary>
        public double RealUnfrozenMargin { get; set; }
        /// <summary>
        /// 释放新保证金
        /// </summary>
        public double RealOpenMargin { get; set; }
        /// <summary>
        /// 释放原有交易所保证金
        /// </summary>
        public double OldUnfrozenExchMargin { get; set; }
        /// <summary>
        /// 释放新交易所保证金
        /// </summary>
        public double RealUnfrozenExchMargin { get; set; }
        /// <summary>
        /// 释放新交易所保证金
        /// </summary>
        public double RealExchOpenMargin { get; set; }
        /// <summary>
        ///合约代码轧差后对做的序号
        /// </summary>
        public int FutulegNo { get; set; }
        /// <summary>
        /// 交割标志
        /// </summary>
        public char DeliverFlag { get; set; }
        /// <summary>
        /// 每手交易所保证金
        /// </summary>
        public double ExchMarginPerHand { get; set; }
        /// <summary>
        /// 期权类型
        /// </summary>
        public char FutuProductType { get; set; }
        /// <summary>
        /// 期权标的类型
        /// </summary>
        public char FoptType { get; set; }
        /// <summary>
        /// 行权价
        /// </summary>
        public double ExercisePrice { get; set; }
        /// <summary>
        /// 合约代码
        /// </summary>
        public string UnderlyingCode { get; set; }
        /// <summary>
        /// 交易员号
        /// </summary>
        public string TraderId { get; set; }
        /// <summary>
        /// 产品账户
        /// </summary>
        public string ProdAccount { get; set; }
        /// <summary>
        /// 经纪公司代码
        /// </summary>
        public string BrokerId { get; set; }
        /// <summary>
        /// 操作员编号
        /// </summary>
        public string OperatorNo { get; set; }
        /// <summary>
        /// 资金帐户
        /// </summary>
        public string FundAccount { get; set; }
        /// <summary>
        /// 接入平台类型
        /// </summary>
        public char AccessPlatType { get; set; }
        /// <summary>
        /// 用户信息
        /// </summary>
        public UserBase User { get; set; }
    }
    
    /// <summary>
    /// Key builders used to index hold-detail rows in lookups. Rows that produce the same key
    /// overwrite or collide with each other, so every field that tells two positions apart has to
    /// be part of the key.
    /// </summary>
    public static class RspFutuQryHoldDetailEx
    {
        /// <summary>
        /// Builds the key for one hold-detail row by joining exchange type, open date, serial
        /// number, business id and buy/sell side with a '|' separator. For example, exchange "F1",
        /// date 20240105, serial 12, business id "B7" and side '1' give "F1|20240105|12|B7|1". The
        /// separator keeps field boundaries apart in the joined text, and adding or
        /// reordering fields changes every existing key.
        /// </summary>
        public static string GetHoldDetailKey(this RspFutuQryHoldDetail hold)
        {
            // A null ExchangeType or BusinessId is formatted as an empty string and does not
            // throw. The two int fields are always written in full as digits.
            return string.Format("{0}|{1}|{2}|{3}|{4}", hold.ExchangeType, hold.OpenDate, hold.SerialNo, hold.BusinessId, hold.EntrustBs);
        }
        
        /// <summary>
        /// Groups hold details by account. Only FundAccount goes into this key, so rows for one
        /// fund account share a key whatever their user or broker is. A null FundAccount gives an
        /// empty key.
        /// </summary>
        public static string GetUserKey(this RspFutuQryHoldDetail hold)
        {
            // The format call turns a null account into an empty string, so callers never get null
            // back.
            return string.Format("{0}", hold.FundAccount);
        }
    }
}
