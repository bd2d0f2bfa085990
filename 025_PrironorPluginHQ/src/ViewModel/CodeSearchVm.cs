using System.Collections.ObjectModel;
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Hq.Rsponse;

namespace Prironor.Plugin.HQ.ViewModel
{
    /// <summary>
    /// Code search list: every code of the quote tables; the view filters it by the typed text.
    /// </summary>
    public class CodeSearchVm : ViewModelBase
    {
        public ObservableCollection<RspQryHQSnapshot> AllCode
        {
            get { return GetValue(() => AllCode); }
            set { SetValue(() => AllCode, value); }
        }

        /// <summary>
        /// Reloads the codes, sorted by exchange as the order screens list them.
        /// </summary>
        public void GetAllCode()
        {
            AllCode = PublicDataService.GetInstance().GetAllMarketCode();
        }
    }
}
