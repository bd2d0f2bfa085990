using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 【功能说明】
    /// 期货套利组合开仓。
    /// 【使用说明】
    /// 客户在此接口下达期货套利委托。当委托失败时错误信息可通过委托异常查询查出详细的错误原因。
    /// </summary>
    public class Rsp338204:IApiRsp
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
        /// 柜台委托号
        /// </summary>
        public int DirectNo { get; set; }
        /// <summary>
        /// 恒生合同序号
        /// </summary>
        public int EntrustNo { get; set; }
        /// <summary>
        /// 交易所合同序号
        /// </summary>
        public int BatchNo { get; set; }
        /// <summary>
        /// 市场代码
        /// </summary>
        public string ExchangeType { get; set; }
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
        /// 默认为非套保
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
        public string PtEntrustProp { get; set; }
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
        /// 委托类型
        /// </summary>
        public char EntrustType { get; set; }
        /// <summary>
        /// 交易单元
        /// 客户登录交易账号
        /// </summary>
        public string TradeUnit { get; set; }
        /// <summary>
        /// 合同序号
        /// 恒生引擎生成的合同序号
        /// </summary>
        public string EntrustRefenrence { get; set; }
        /// <summary>
        /// 组装标志
        /// </summary>
        public char WeaveType { get; set; }
        /// <summary>
        /// 套利合约
        /// </summary>
        public string ArbitCode { get; set; }
        /// <summary>
        /// 组装中期货另一腿的代码
        /// </summary>
        public string SecondCode { get; set; }
        /// <summary>
        /// 套利有效期类型
        /// </summary>
        public char TimeCondition { get; set; }
        /// <summary>
        /// 成交量类型
        /// </summary>
        public char VolumeCondition { get; set; }
        /// <summary>
        /// FexMinVolume is never read in Parser, so it is always 0 after parsing.
        /// </summary>
        public int FexMinVolume { get; set; }

        /// <summary>
        /// 交易节点
        /// 交易节，参考值选项：node_id
        /// </summary>
        public int SessionNo { get; set; }
        /// <summary>
        /// 组合交易合约
        /// 适用多空各有一条明细的组合交易合约\n定义为：多头合约-空头合约
        /// </summary>
        public string CombiNo { get; set; }
        /// <summary>
        /// 委托场合
        /// </summary>
        public string EntrustOccasion { get; set; }
        /// <summary>
        /// 委托原因
        /// 委托原因，参考值选项：entrust_reason
        /// </summary>
        public char WithdrawReason { get; set; }

        /// <summary>
        /// DirectNo, BatchNo and CombiNo are also not read here and keep their defaults.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            ErrorInfo = unPacker.GetStr("error_info", "");

            ErrorNo = unPacker.GetInt("error_no", 0);

            EntrustNo = unPacker.GetInt("entrust_no", 0);

            // The property is spelled EntrustRefenrence but is filled from entrust_reference;
            // renaming it breaks callers, not the wire mapping.
            EntrustRefenrence = unPacker.GetStr("entrust_reference", "");

            SessionNo = unPacker.GetInt("session_no", 0);

            // ExchangeType is filled from futu_exch_type, unlike the stock records that read
            // exchange_type.
            ExchangeType = unPacker.GetStr("futu_exch_type", "");

            FutuCode = unPacker.GetStr("futu_code", "");

            EntrustBs = unPacker.GetChar("entrust_bs", ' ');

            FuturesDirection = unPacker.GetChar("futures_direction", ' ');

            HedgeType = unPacker.GetChar("hedge_type", ' ');

            EntrustAmount = unPacker.GetInt("entrust_amount", 0);

            FutuEntrustPrice = unPacker.GetDouble("futu_entrust_price", 0);

            // PtEntrustProp is read from entrust_prop, the same field other records store as
            // EntrustProp.
            PtEntrustProp = unPacker.GetStr("entrust_prop", "");

            EntrustStatus = unPacker.GetChar("entrust_status", ' ');

            EntrustTime = unPacker.GetInt("entrust_time", 0);

            EntrustType = unPacker.GetChar("entrust_type", ' ');

            TimeCondition = unPacker.GetChar("time_condition", ' ');

            VolumeCondition = unPacker.GetChar("volume_condition", ' ');

            WeaveType = unPacker.GetChar("weave_type", ' ');

            // SecondCode is the other leg of a weave order; when the reply omits it, it stays
            // empty.
            SecondCode = unPacker.GetStr("second_code", "");

            ArbitCode = unPacker.GetStr("arbit_code", "");

            // TradeUnit maps to fund_account, as in the other records.
            TradeUnit = unPacker.GetStr("fund_account", "");

            EntrustOccasion = unPacker.GetStr("entrust_occasion", "");

            WithdrawReason = unPacker.GetChar("withdraw_reason_type", ' ');


        }
    }
}
