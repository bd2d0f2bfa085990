using Prironor.DataModel.Common;
using Prironor.DataModel.UserComb;
using System.Collections.ObjectModel;

namespace Prironor.Plugin.Trade.ViewModel
{
    /// <summary>
    /// One leg row of the user-combination order entry: the leg with its algo parameters and the
    /// accounts that may trade its exchange.
    /// </summary>
    public class CombEntrustLegModel : CombEntrustLeg
    {
        private ObservableCollection<UserBase> _fundAccountOptions;

        public int Mode { get; set; }
        public double BaseSize { get; set; }
        public double ToleranceTick { get; set; }

        public ObservableCollection<UserBase> FundAccountOptions
        {
            get { return _fundAccountOptions; }
            set { _fundAccountOptions = value; OnPropertyChanged(nameof(FundAccountOptions)); }
        }
    }
}
