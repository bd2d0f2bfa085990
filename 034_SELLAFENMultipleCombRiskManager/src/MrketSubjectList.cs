/*
 * One portfolio of subjects plus the subject selected in it; the user-defined region clears
 * SelectedMonitors on portfolios that are not current.
 */
namespace SELLAFEN.MultipleCombRiskManager
{
    public class MrketSubjectList : HSUCF.WPF.Core.ViewModelBase
    {
        /// <summary>
        /// Monitors starts as an empty collection, and the region adds to it and calls
        /// LastOrDefault on it without a null check.
        /// </summary>
        public MrketSubjectList()
        {
            this.Monitors = new System.Collections.ObjectModel.ObservableCollection<MarketSubject>();
        }
        public System.Collections.ObjectModel.ObservableCollection<MarketSubject> Monitors
        {
            get { return GetValue<System.Collections.ObjectModel.ObservableCollection<MarketSubject>>(() => this.Monitors); }
            set { SetValue<System.Collections.ObjectModel.ObservableCollection<MarketSubject>>(() => this.Monitors, value); }
        }


        public MarketSubject SelectedMonitors
        {
            get { return GetValue<MarketSubject>(() => this.SelectedMonitors); }
            set { SetValue<MarketSubject>(() => this.SelectedMonitors, value); }
        }
    }
}
