/*
 * Lists the orders whose instruction number equals the one given. They are read once from
 * ClientService when the view model is built, and nothing here refreshes the list.
 */
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Rsponse;
using System.Collections.ObjectModel;
using System.Linq;

namespace Prironor.Plugin.Trade.ViewModel.Instruction
{
    /// <summary>
    /// The orders that executed one instruction (orders carrying its instruction number).
    /// </summary>
    public class InstructExecuteDetailsVM : ViewModelBase
    {
        public InstructExecuteDetailsVM(string instructNo)
        {
            InstructNo = instructNo;
            // This is an exact, case-sensitive match, so a null instructNo matches only orders
            // whose InstructNo is also null.
            Details = new ObservableCollection<RspQryOrder>(
                ClientService.GetInstance().GetAllOrders().Where(o => o.InstructNo == instructNo));
        }

        public string InstructNo { get; }

        public ObservableCollection<RspQryOrder> Details { get; }
    }
}
