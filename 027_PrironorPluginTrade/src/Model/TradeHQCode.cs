/*
 * Defines two subclasses of TradeHQCode, one for options and one for securities, that add no
 * members and only make the kinds distinct types.
 */
namespace Prironor.Plugin.Trade.Model
{
    using HSUCF.WPF.Core;
    using Prironor.DataModel.Hq.Rsponse;
    using Prironor.DataModel;
    using Prironor.Common.Extend;
    public class OptionTradeHQCode : TradeHQCode {
	    public OptionTradeHQCode() {
            
        }
    }

    public class SecuTradeHQCode : TradeHQCode {
        public SecuTradeHQCode() {
            
        }
    }

}
