/*
 * Describes a K-line history request and converts its period and adjustment-mode enums to
 * KLinePeriod and RightRecoveryMode. ReqKLinesStruct implements IRequest, carrying a RequestID
 * together with code, market codes and date bounds. The two KLineExtention switches translate
 * CandlePeriod and CandleMode one value at a time, each falling back to a default for unlisted
 * values.
 */
using Prironor.DataModel.BusinessFrame;
using Prironor.DataModel.Common;
using IUV.Common.Models;

namespace Prironor.DataModel.Hq.Request
{
    public class ReqKLinesStruct : IRequest
    {
        public int RequestID { get; set; }

        public string Code { get; set; }
        public string HqTypeCode { get; set; }
        public string MarketCode { get; set; }
        public KLinesType CandlePeriod { get; set; } //周期
        public KlinesMode CandleMode { get; set; } //K线方式
        public uint StartData { get; set; } // 包括返回的第一根kline起始日期
        public uint EndData { get; set; } // 包括返回的第一根kline结束日期
    }

    public static class KLineExtention
    {
        /// <summary>
        /// Ten KLinesType values map one-to-one to a KLinePeriod; any value outside those cases
        /// returns the initial DAY, so such a request cannot be told apart from 日线.
        /// </summary>
        public static KLinePeriod ConverToKLinePeriod(KLinesType type)
        {
            KLinePeriod kperiod = KLinePeriod.DAY;

            switch (type)
            {
                case KLinesType.一分钟:
                    kperiod = KLinePeriod.MINUTE1;
                    break;
                case KLinesType.五分钟:
                    kperiod = KLinePeriod.MINUTE5;
                    break;
                case KLinesType.十五分钟:
                    kperiod = KLinePeriod.MINUTE15;
                    break;
                case KLinesType.三十分钟:
                    kperiod = KLinePeriod.MINUTE30;
                    break;
                case KLinesType.六十分钟:
                    kperiod = KLinePeriod.MINUTE60;
                    break;
                case KLinesType.日线:
                    kperiod = KLinePeriod.DAY;
                    break;
                case KLinesType.周线:
                    kperiod = KLinePeriod.WEEK;
                    break;
                case KLinesType.月线:
                    kperiod = KLinePeriod.MONTH;
                    break;
                case KLinesType.年线:
                    kperiod = KLinePeriod.YEAR;
                    break;
                case KLinesType.十秒:
                    kperiod = KLinePeriod.SECOND10;
                    break;
                default:
                    break;
            }

            return kperiod; 
        }

        //复权方式转换
        public static RightRecoveryMode ConverToRightRecoveryMode(KlinesMode candleMode)
        {
            // 原始K线 and any unlisted mode give 不复权; 前复权K线 and 后复权K线 map to 前复权 and 后复权.
            RightRecoveryMode recoveryMode=RightRecoveryMode.不复权;

            switch (candleMode)
            {
                case KlinesMode.原始K线:
                    recoveryMode = RightRecoveryMode.不复权;
                    break;
                case KlinesMode.前复权K线:
                    recoveryMode = RightRecoveryMode.前复权;
                    break;
                case KlinesMode.后复权K线:
                    recoveryMode = RightRecoveryMode.后复权;
                    break;
                default:
                    break;
            }

            return recoveryMode;
        }
    }
}
