/*
 * Describes one instrument from an instrument query, exposed through IRequest and IRspErrorInfo.
 * It holds names and IDs, product and option type, delivery, exercise, expiry and market dates,
 * exercise price, price tick, order volume limits, margin side settings, a trading flag, the
 * underlying and the volume multiple.
 */
using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// 合约查询响应：SpeedRspQryInstrumentField
    /// </summary>
    public class SpeedRspQryInstrumentField : IRequest, IRspErrorInfo
    {
        /// <summary>
        /// All dates here are plain integers with no validation or conversion.
        /// </summary>
        public int BeginDeliveryDate { get; set; }
        public int BeginExerciseDate { get; set; }
        public int EndDeliveryDate { get; set; }
        public int EndExerciseDate { get; set; }
        public string ExchangeID { get; set; }
        public double ExercisePrice { get; set; }
        public int ExpireDate { get; set; }
        public string InstrumentEngName { get; set; }
        public string InstrumentID { get; set; }
        public string InstrumentName { get; set; }
        public int MarketDate { get; set; }
        /// <summary>
        /// Volume limits are doubles, and this class does not check that a minimum stays below its
        /// maximum.
        /// </summary>
        public double MaxLimitOrderVolume { get; set; }
        public char MaxMarginSideAlgorithm { get; set; }
        public string MaxMarginSideProductID { get; set; }
        public double MaxMarketOrderVolume { get; set; }
        public double MinLimitOrderVolume { get; set; }
        public double MinMarketOrderVolume { get; set; }
        public char OptionsType { get; set; }
        public double PriceTick { get; set; }
        public string ProductID { get; set; }
        public char ProductType { get; set; }
        public char TradingFlag { get; set; }
        public string UnderlyingInstrID { get; set; }
        public double VolumeMultiple { get; set; }

        public int RequestID { get; set; }
        /// <summary>
        /// 0表示成功，错误号
        /// </summary>
        public int ErrorNo { get; set; }
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo { get; set; }
    }
}
