using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Hq.Rsponse;
using System.Collections;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

namespace Prironor.Plugin.UserComb.ViewModel
{
    /// <summary>
    /// The expired combinations offered for removal by ClearExpiredContracts.
    /// </summary>
    public class ClearExpiredVM : ViewModelBase
    {
        public ClearExpiredVM(ObservableCollection<RspQryHQSnapshot> expiredComb)
        {
            ExpiredComb = expiredComb;
        }

        public ObservableCollection<RspQryHQSnapshot> ExpiredComb { get; private set; }

        /// <summary>
        /// Deletes the combinations passed (the ticked rows), or all listed ones when none are
        /// passed. A combination that is being traded is kept.
        /// </summary>
        public void Clear(IEnumerable combs)
        {
            var list = (combs ?? ExpiredComb).OfType<RspQryHQSnapshot>().ToList();
            foreach (var comb in list)
            {
                if (UserCombContractTradeStateService.GetInstance().IsCombTrade(comb.Code))
                {
                    continue;
                }
                if (PublicDataService.GetInstance().DelUserCombContract(comb.Code))
                {
                    ExpiredComb.Remove(comb);
                }
            }
        }

        public ICommand ClearCommand { get { return new RelayCommand<object>(obj => Clear(obj as IEnumerable)); } }
    }
}
