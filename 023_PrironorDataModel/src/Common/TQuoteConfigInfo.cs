/*
 * Serializable pairing of an underlying code with a month, both starting as empty strings rather
 * than null.
 */
using System;
namespace Prironor.DataModel.Common
{
    [Serializable()]
    public class TQuoteConfigInfo
    {
       
        /// <summary>
        /// 合约代码
        /// </summary>
        public string UnderlyingCode { get; set; }
        /// <summary>
        /// 月份
        /// </summary>
        public string Month { get; set; }

        public TQuoteConfigInfo()
        {
            UnderlyingCode = "";
            Month = "";
        }
    }
}
