/*
 * Gives a trade command its strategy name, built from the command's trigger and execute IDs. The
 * constructor passes the command to the ICmd base class first, then sets the name.
 */
using Prironor.Common.Converters;
using Prironor.Log;
using System.Windows;
using System.Windows.Controls;
using Prironor.DataModel;
using System.Windows.Interop;
using System.Windows.Ink;
using Prironor.Business.Core.Services;
using Prironor.Business.Cmd.Services;
using Prironor.DataModel.Common;
using Prironor.Common.Utilities;
using Prironor.DataModel.TradeCmd;
using Prironor.Business.Cmd.Services.Proto;
namespace Prironor.Plugin.TradeCmd.Commands
{
    /// <summary>
    /// BaseCmd
    /// </summary>
    public class BaseCmd : ICmd
    {
		 [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		 
        public BaseCmd(Prironor.DataModel.TradeCmd.TradeCmd tradeCmd) : base(tradeCmd) {

            // The two IDs are joined with a hyphen, so TriggerID "T1" and ExecuteID "7" give
            // "T1-7".
            base.StrategyName = tradeCmd.TriggerID +"-"+ tradeCmd.ExecuteID;
        }
    }
}
