/*
 * Reference data for an exchange: its code, sort order, names in two languages, quote types with
 * their underlying kind, and trading sessions as HHmm integers at both exchange and quote-type
 * level.
 */
using System.Collections.Generic;

namespace Prironor.DataModel.Combine
{
    public class ExchangeInfo
    {
        public string ExchangeType { get; set; }
        public int SortIndex { get; set; }
        public string NameZhCn { get; set; }
        public string NameEng { get; set; }
        public List<HqTypeInfo> HqTypeList { get; set; }
        public List<TradingTimeInfo> TradingTimes { get; set; }
    }

    public class HqTypeInfo
    {
        //行情类型
        public string HqType { get; set; }
        //名称
        public string NameZhCn { get; set; }
        public string NameEng { get; set; }
        //标的类型 ((MT.Exchange.Argument.UnderlyingType))
        public string UnderlyingType { get; set; }

        /// <summary>
        /// Sessions for this quote type in the same HHmm form, e.g. 9:30 to 11:30 stored as 930 and
        /// 1130.
        /// </summary>
        public List<TradingTimeInfo> TradingTimes { get; set; }
    }

    //交易时间
    public class TradingTimeInfo
    {
        //开始交易时间(HHmm)
        public int OpenTime { get; set; }
        //结束交易时间(HHmm)
        public int CloseTime { get; set; }
    }
}
