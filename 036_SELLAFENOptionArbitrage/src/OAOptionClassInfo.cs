/*
 * Holds descriptive strings for one option class: its name, its market codes and types in several
 * code systems, and the codes of its underlying and main contract; it only carries values, set
 * through its public properties, with no logic of its own.
 */
using System.Linq.Expressions;
using IUV.Common.Models.Quote.Market;

namespace SELLAFEN.OptionArbitrage
{
    /// <summary>
    ///期权分类信息
    /// </summary>
    public class OAOptionClassInfo
    {
        #region 属性
        public string Name { get; set; }
        public string IUVMarketCode { get; set; }
        public string CTPMarketCode { get; set; }
        public string MarketType { get; set; }

        public string MainName { get; set; }

        public string MarketCode { get; set; }
        public string UnderlyingMarketCode { get; set; }
        public string UnderlyingMarketType { get; set; }
        public string MainMarketCode { get; set; }
        public string MainMarketType { get; set; }
        public string UnderlyingCode { get; set; }

        #endregion
        public OAOptionClassInfo()
        {


        }



    }
}
