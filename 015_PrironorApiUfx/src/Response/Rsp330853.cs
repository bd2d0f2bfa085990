/*
 * Describes one arbitrage combination, read from a T2 unpacker by Parser into plain properties.
 * The values come as codes, counts, order-size limits, a price step and a position text. Parser
 * runs straight through in field order and checks nothing, so callers must read ErrorNo themselves
 * before trusting the rest.
 */
namespace Prironor.Api.Ufx.Response
{
    using Prironor.Api.Ufx.Comm;
    using Prironor.Api.Ufx.T2Conn;

    public class Rsp330853 : IApiRsp
    {
        public string ErrorInfo { get; set; }

        public int ErrorNo { get; set; }

        /// <summary>
        /// 套利套餐
        /// </summary>
        public string ArbitCode { get; set; }

        /// <summary>
        /// 交易所类型
        /// </summary>
        public string FutuExchType { get; set; }

        /// <summary>
        /// 套利状态
        /// </summary>
        public char ArbitStatus { get; set; }

        /// <summary>
        /// 合约数量
        /// </summary>
        public int FutulegCount { get; set; }

        /// <summary>
        /// 套利类型
        /// </summary>
        public string ArbitKind { get; set; }

        /// <summary>
        /// 最大下单量
        /// </summary>
        public int MaxLimitAmount { get; set; }

        /// <summary>
        /// 最小下单量
        /// </summary>
        public int MinLimitAmount { get; set; }
        /// <summary>
        /// Read from futu_price_step as a double, with 0.0 as fallback.
        /// </summary>
        public double FutuPriceStep { get; set; }
        /// <summary>
        /// Parser leaves RequestID unassigned.
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 仓位字段 类型1;类型1;类型1;类型2;0
        ///类型 1:套利规则类套保
        ///类型 2:生成规则类套保
        ///类型 3:特殊规则类套保
        ///类型 4:备兑
        ///类型 5:领口
        ///类型 6:保护性认沽
        ///类型 7:组合策略
        /// </summary>
        public string PositionStr { get; set; }

        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            this.ErrorNo = unPacker.GetInt("error_no", 0);
            this.ErrorInfo = unPacker.GetStr("error_info", "");
            this.ArbitCode = unPacker.GetStr("arbit_code", "");
            this.FutuExchType = unPacker.GetStr("futu_exch_type", "");
            this.ArbitStatus = unPacker.GetChar("arbit_status", ' ');
            // The leg count is stored as a plain int from futuleg_count, and nothing here checks
            // it against the legs themselves.
            this.FutulegCount = unPacker.GetInt("futuleg_count", 0);
            this.ArbitKind = unPacker.GetStr("arbit_kind", "");
            this.MaxLimitAmount = unPacker.GetInt("max_limit_amount", 0);
            // The minimum order size falls back to 1 and the maximum to 0, following the same
            // pattern as the single-contract reply.
            this.MinLimitAmount = unPacker.GetInt("min_limit_amount", 1);
            this.FutuPriceStep = unPacker.GetDouble("futu_price_step", 0.0);
            // PositionStr is stored unparsed, so splitting its semicolon-separated entries is left
            // to the caller.
            this.PositionStr = unPacker.GetStr("position_str", "");
        }
    }
}
