/*
 * Holds the reply to a maximum-volume query for buying an arbitrage contract, and Parser fills it.
 * The three counts are ints, and ArbitCode names the contract those counts belong to. Parser does
 * not set RequestID.
 */
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 【功能说明】查询期货套利组合开仓中，客户的买入套利合约开仓的最大委托量。
    /// 【使用说明】客户在此查询期货套利组合开仓中，买入套利合约开仓的最大委托量、客户的持仓及可用数量。
    /// </summary>
    public class Rsp338210:IApiRsp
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
        /// 当前持仓数量
        /// </summary>
        public int CurrentAmount { get; set; }
        /// <summary>
        /// 可开仓数量
        /// </summary>
        public int EnableAmount { get; set; }
        /// <summary>
        /// 最大可开仓量
        /// </summary>
        public int MaxEntrustAmount { get; set; }
        /// <summary>
        /// 套利合约
        /// </summary>
        public string ArbitCode { get; set; }


        /// <summary>
        /// Reads the error pair, the three counts and the contract code, passing 0 as the default
        /// argument for each count.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            ErrorInfo = unPacker.GetStr("error_info", "");

            ErrorNo = unPacker.GetInt("error_no", 0);

            CurrentAmount = unPacker.GetInt("current_amount", 0);

            EnableAmount = unPacker.GetInt("enable_amount", 0);

            MaxEntrustAmount = unPacker.GetInt("max_entrust_amount", 0);

            // The arbitrage contract code, which lets a caller match the counts to the contract
            // they refer to.
            ArbitCode = unPacker.GetStr("arbit_code", "");
        }
    }
}
