using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 【功能说明】
    /// 期货开仓、平仓。
    /// 【使用说明】
    /// 客户在此接口下达期货开仓、平仓委托。当委托失败时错误信息可通过委托异常查询查出详细的错误原因。
    /// </summary>
    public class Rsp338202:IApiRsp
    {
        /// <summary>
        /// 请求id
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        /// 错误代码
        /// </summary>
        public int ErrorNo { get; set; }
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo { get; set; }
        /// <summary>
        /// 恒生合同序号
        /// </summary>
        public int EntrustNo { get; set; }
        /// <summary>
        /// 合同序号
        /// </summary>
        public string EntrustReference { get; set; }
        /// <summary>
        /// 交易节点号
        /// </summary>
        public int SessionNo { get; set; }
        /// <summary>
        /// 市场代码
        /// </summary>
        public string FutuExchType { get; set; }
        /// <summary>
        /// 期货代码
        /// </summary>
        public string FutuCode { get; set; }
        /// <summary>
        /// 买卖方向
        /// </summary>
        public char EntrustBs { get; set; }
        /// <summary>
        /// 开平标志
        /// </summary>
        public char FuturesDirection { get; set; }
        /// <summary>
        /// 套保标志
        /// </summary>
        public char HedgeType { get; set; }
        /// <summary>
        /// 委托数量
        /// </summary>
        public int EntrustAmount { get; set; }
        /// <summary>
        /// 委托价格
        /// </summary>
        public double FutuEntrustPrice { get; set; }
        /// <summary>
        /// 委托类型
        /// </summary>
        public string EntrustProp { get; set; }
        /// <summary>
        /// 委托状态
        /// 委托状态，参考值选项：status
        /// </summary>
        public char EntrustStatus { get; set; }
        /// <summary>
        /// 委托时间
        /// </summary>
        public int EntrustTime { get; set; }
        /// <summary>
        /// 期货资金账号
        /// </summary>
        public string FuturesAccount { get; set; }
        /// <summary>
        /// 委托类型
        /// </summary>
        public char EntrustType { get; set; }
        /// <summary>
        /// 交易单元
        /// </summary>
        public string FundAccount { get; set; }
        /// <summary>
        /// 委托场合
        /// </summary>
        public string EntrustOccasion { get; set; }
        /// <summary>
        /// 委托原因
        /// 未成交撤单原因类型
        /// </summary>
        public char WithdrawReason { get; set; }
        /// <summary>
        /// 解析
        /// </summary>
        /// <param name="unPacker"></param>
        /// <param name="t2"></param>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // EntrustReference is a string while EntrustNo is an int; both identify the order, and
            // neither is derived from the other here.
            ErrorInfo = unPacker.GetStr("error_info", "");

            ErrorNo = unPacker.GetInt("error_no", 0);

            EntrustNo = unPacker.GetInt("entrust_no", 0);

            EntrustReference = unPacker.GetStr("entrust_reference", "");

            SessionNo = unPacker.GetInt("session_no", 0);

            // The market code field name is futu_exch_type, not exchange_type as in the stock
            // replies.
            FutuExchType = unPacker.GetStr("futu_exch_type", "");

            FutuCode = unPacker.GetStr("futu_code", "");

            EntrustBs = unPacker.GetChar("entrust_bs", ' ');

            FuturesDirection = unPacker.GetChar("futures_direction", ' ');

            HedgeType = unPacker.GetChar("hedge_type", ' ');

            EntrustAmount = unPacker.GetInt("entrust_amount", 0);

            FutuEntrustPrice = unPacker.GetDouble("futu_entrust_price", 0);

            EntrustProp = unPacker.GetStr("entrust_prop", "");

            EntrustStatus = unPacker.GetChar("entrust_status", ' ');

            EntrustTime = unPacker.GetInt("entrust_time", 0);

            FuturesAccount = unPacker.GetStr("futures_account", "");

            // EntrustType is a single char while EntrustProp is a string; the two come from
            // different fields and are not interchangeable.
            EntrustType = unPacker.GetChar("entrust_type", ' ');

            FundAccount = unPacker.GetStr("fund_account", "");

            EntrustOccasion = unPacker.GetStr("entrust_occasion", "");

            // WithdrawReason is read from withdraw_reason_type, not from a field matching the
            // property name.
            WithdrawReason = unPacker.GetChar("withdraw_reason_type", ' ');
        }
    }
}
