/*
 * Holds a group trade manager alongside an untyped trade info object.
 */
using System.Windows;

namespace SELLAFEN.OptionArbitrage
{
    public class TradeItem
    {
        public OAGroupTradeManager TradeManager
        {
            get;
            set;
        }
        public object TradeInfo { get; set; }
    }
}
