/*
 * Adds no members to OptionQryOrderVM; all behaviour comes from the base class, whose constructor
 * runs before this empty one.
 */
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.DataModel;
using Prironor.DataModel.Rsponse;
using Prironor.Log;
using Prironor.Plugin.Trade.Model;
using System.Collections.Concurrent;
using System.Windows;

namespace Prironor.Plugin.Trade.ViewModel
{
    public class SecuQryOrderVM : OptionQryOrderVM
    {

        public SecuQryOrderVM()
        {

        }
    }
}
