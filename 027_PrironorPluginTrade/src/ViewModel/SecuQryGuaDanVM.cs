/*
 * Adds nothing to OptionQryGuaDanVM: data, commands and subscriptions all come from that base
 * class, whose parameterless constructor runs before this empty one.
 */
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.DataModel;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Log;
using Prironor.Plugin.Trade.Model;
using System.Collections.Concurrent;
using System.Windows;
using System.Windows.Controls;

namespace Prironor.Plugin.Trade.ViewModel
{
    public class SecuQryGuaDanVM : OptionQryGuaDanVM
    {
        public SecuQryGuaDanVM()
        {

        }
    }
}
