/*
 * Keeps a user-defined grouping of underlying subjects: a left pool of unassigned subjects, a list
 * of portfolios in CenterMonitors, and one current portfolio in RightMonitors. After SetContainer,
 * BuildMonitors fills the pool on the container's user-defined setting from its underlying
 * products, skipping codes already placed in a portfolio. The add and remove commands move single
 * subjects between the pool and the current portfolio. The portfolio commands create or dissolve
 * whole portfolios, and a dissolved portfolio's members go back to the pool. Each change of the
 * current portfolio goes through the RightMonitors setter, which decides which portfolio keeps a
 * selection.
 */
using SELLAFEN.DataCenter;
using HSUCF.WPF.Core;
using IUV.Adapter.Quote.Core.Response;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows.Input;

namespace SELLAFEN.MultipleCombRiskManager
{
    /// <summary>
    /// Bindable description of one underlying product; each property reads and writes its value
    /// through ViewModelBase's GetValue and SetValue, with a lambda naming the property.
    /// </summary>
    public class MCombUnderlyingProduct : ViewModelBase
    {
        public string Name
        {
            get { return GetValue<string>(() => this.Name); }
            set { SetValue<string>(() => this.Name, value); }
        }

        public string MarketName
        {
            get { return GetValue<string>(() => this.MarketName); }
            set { SetValue<string>(() => this.MarketName, value); }
        }

        public string Underlying
        {
            get { return GetValue<string>(() => this.Underlying); }
            set { SetValue<string>(() => this.Underlying, value); }
        }


        public string MarketType
        {
            get { return GetValue<string>(() => this.MarketType); }
            set { SetValue<string>(() => this.MarketType, value); }
        }
        public string IUVOptionMarketCode 
        {
            get { return GetValue<string>(() => this.IUVOptionMarketCode); }
            set { SetValue<string>(() => this.IUVOptionMarketCode, value); }
        }

        public string MainMarketCode
        {
            get { return GetValue<string>(() => this.MainMarketCode); }
            set { SetValue<string>(() => this.MainMarketCode, value); }
        }

        public string IUVMarketCode
        {
            get { return GetValue<string>(() => this.IUVMarketCode); }
            set { SetValue<string>(() => this.IUVMarketCode, value); } 
        }
    }

    public class MCombUserDefinedRegion : Region
    {
        /// <summary>
        /// The current portfolio created here is not added to CenterMonitors, so the first
        /// AddCommand replaces it with a new one that it does add.
        /// </summary>
        public MCombUserDefinedRegion()
        {
            this.LeftMonitors = new System.Collections.ObjectModel.ObservableCollection<MarketSubject>();
            this.LeftSelectedMonitor = new MarketSubject();
            this.RightMonitors = new MrketSubjectList();
            this.CenterMonitors = new System.Collections.ObjectModel.ObservableCollection<MrketSubjectList>();
        }

        public System.Collections.ObjectModel.ObservableCollection<MarketSubject> LeftMonitors
        {
            get { return GetValue<System.Collections.ObjectModel.ObservableCollection<MarketSubject>>(() => this.LeftMonitors); }
            set { SetValue<System.Collections.ObjectModel.ObservableCollection<MarketSubject>>(() => this.LeftMonitors, value); }
        }

        public MarketSubject LeftSelectedMonitor
        {
            get { return GetValue<MarketSubject>(() => this.LeftSelectedMonitor); }
            set { SetValue<MarketSubject>(() => this.LeftSelectedMonitor, value); }
        }

        public MrketSubjectList RightMonitors
        {
            get { return GetValue<MrketSubjectList>(() => this.RightMonitors); }
            set
            {
                SetValue<MrketSubjectList>(() => this.RightMonitors, value);
                // A portfolio that becomes current with nothing selected gets its last member
                // selected; for an empty portfolio LastOrDefault leaves the selection null.
                if (this.RightMonitors != null && this.RightMonitors.SelectedMonitors == null)
                {
                    this.RightMonitors.SelectedMonitors = this.RightMonitors.Monitors.LastOrDefault();
                }
                // Clears the selection of every other portfolio, so only the current one keeps a
                // selected subject, and assigning null clears them all. The ?. is needed because
                // the constructor assigns RightMonitors before CenterMonitors.
                this.CenterMonitors?
                    .Where(c => c != this.RightMonitors)
                    .ToList()
                    .ForEach(e => e.SelectedMonitors = null);
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<MrketSubjectList> CenterMonitors
        {
            get { return GetValue<System.Collections.ObjectModel.ObservableCollection<MrketSubjectList>>(() => this.CenterMonitors); }
            set { SetValue<System.Collections.ObjectModel.ObservableCollection<MrketSubjectList>>(() => this.CenterMonitors, value); }
        }

        /// <summary>
        /// Moves the given pool subject into the current portfolio and selects it there. Example:
        /// with pool [A, B] and no portfolios, adding A creates portfolio {A} with A selected,
        /// leaves pool [B] and selects B. Exceptions are logged and not rethrown, so steps that
        /// already ran stay applied.
        /// </summary>
        [JsonIgnore]
        public ICommand AddCommand => new RelayCommand<MarketSubject>(c =>
        {
            if (c == null) return;
            try
            {
                var mc = (QCControl)this.Container;
                if (this.CenterMonitors.Count == 0)
                {
                    this.RightMonitors = new MrketSubjectList();
                    this.CenterMonitors.Add(this.RightMonitors);

                }
                if (this.RightMonitors == null) return;
                // A subject whose SubjectCode is already in the current portfolio is ignored and
                // stays in the pool.
                if (this.RightMonitors.Monitors.FirstOrDefault(x => x.SubjectCode == c.SubjectCode) != null) return;
                // The pool selection moves to the first remaining pool item, or to null when the
                // pool is empty.
                this.LeftMonitors.Remove(c);
                this.LeftSelectedMonitor = this.LeftMonitors.FirstOrDefault();
                this.RightMonitors.Monitors.Add(c);
                this.RightMonitors.SelectedMonitors = c;
            }
            catch (Exception innerEx)
            {
                SELLAFENUserContext.Logger.LogException(innerEx);
            }
        });

        /// <summary>
        /// Ignores its argument and moves the current portfolio's selected subject to the end of
        /// the pool. Example: portfolio {A, B} with B selected becomes {A} with A selected, and B
        /// is appended to the pool.
        /// </summary>
        [JsonIgnore]
        public ICommand RemoveCommand => new RelayCommand<MarketSubject>(c =>
        {
            if (this.RightMonitors == null) return;
            c = this.RightMonitors.SelectedMonitors;
            if (c == null) return;
            try
            {
                // Re-finds the portfolio that holds the subject and assigns it through the setter.
                // If no portfolio holds it, the command stops with RightMonitors null.
                this.RightMonitors = this.CenterMonitors.FirstOrDefault(e => e.Monitors.Contains(c));
                if (this.RightMonitors == null) return;
                this.RightMonitors.Monitors.Remove(c);
                // If the last member left, the portfolio is dropped, and the first remaining one
                // becomes current with its last member selected.
                if (this.RightMonitors.Monitors.Count == 0)
                {
                    this.CenterMonitors.Remove(this.RightMonitors);
                    this.RightMonitors = this.CenterMonitors.FirstOrDefault();
                    if (this.RightMonitors != null)
                        this.RightMonitors.SelectedMonitors = this.RightMonitors?.Monitors.LastOrDefault();
                }
                else
                {
                    this.RightMonitors.SelectedMonitors = this.RightMonitors?.Monitors.LastOrDefault();
                }
                this.LeftMonitors.Add(c);
                this.LeftSelectedMonitor = this.LeftMonitors.FirstOrDefault();
            }
            catch (Exception innerEx)
            {
                SELLAFENUserContext.Logger.LogException(innerEx);
            }
        });
        [JsonIgnore]
        public ICommand AddPortfolioCommand =>  new RelayCommand<MrketSubjectList>(OnAddPortfolio);
        [JsonIgnore]
        public ICommand DeletePortfolioCommand => new RelayCommand<MrketSubjectList>(OnRemovePortfolio);
        /// <summary>
        /// Ignores its argument. It adds an empty portfolio and makes it current only when no empty
        /// portfolio exists yet and the pool still has a subject to put in it.
        /// </summary>
        public void OnAddPortfolio(MrketSubjectList marketSubjects)
        {
            var newMarketSubjects = this.CenterMonitors.Where(c=>c.Monitors.Count==0).FirstOrDefault();
            if (newMarketSubjects != null) return;
            if (this.LeftMonitors.Count == 0) return;
            var newMarketSubject= new MrketSubjectList();
            this.CenterMonitors.Add(newMarketSubject);
            this.RightMonitors = newMarketSubject;
        }

        /// <summary>
        /// Ignores its argument. Members of the current portfolio are appended to the pool in
        /// order, the portfolio is cleared and removed, and the first remaining portfolio becomes
        /// current, or null if none remain.
        /// </summary>
        public void OnRemovePortfolio(MrketSubjectList marketSubjects)
        {
            if (this.RightMonitors == null) return;
            foreach (var item in this.RightMonitors.Monitors)
            {
                this.LeftMonitors.Add(item);
            }
            this.LeftSelectedMonitor = this.LeftMonitors.FirstOrDefault();
            this.RightMonitors.Monitors.Clear();
            this.CenterMonitors.Remove(this.RightMonitors);
            this.RightMonitors = this.CenterMonitors.FirstOrDefault();

        }
        /// <summary>
        /// Each product becomes a MarketSubject, with Market taken from IUVMarketCode, SubjectName
        /// from MarketName and SubjectCode from Underlying. A product is skipped when its code is
        /// already in one of the setting's portfolios or already in the new pool. Example: products
        /// with Underlying X, X and Y, with Y already in a portfolio, give a pool of one subject
        /// for X. The casts throw unless the container is a MultipleCombRiskManager.
        /// </summary>
        private void BuildMonitors()
        {
            QCControl container = (QCControl)this.Container;
            var leftList = new  ObservableCollection<MarketSubject>();
            ((MultipleCombRiskManager)container).ClassificationSetting.UserDefinedSetting.LeftMonitors = new ObservableCollection<MarketSubject>();
            // Flattens every portfolio's members so that the duplicate check below sees all
            // subjects already placed.
            ObservableCollection<MarketSubject> centerList = new ObservableCollection<MarketSubject>();
            foreach (var portfolioitem in ((MultipleCombRiskManager)container). ClassificationSetting.UserDefinedSetting.CenterMonitors)
            {
               
                    foreach (var monitor in portfolioitem.Monitors)
                    {
                        centerList.Add(monitor);
                    }

            }
            foreach (var item in ((MultipleCombRiskManager)container).AllUnderlyingProducts)
            {

                if (centerList.Where(c => c.SubjectCode == item.Underlying).FirstOrDefault() == null
                    && leftList.Where(c => c.SubjectCode == item.Underlying).FirstOrDefault() == null)
                {
                        var monitor = new MarketSubject
                        {
                            Name = item.Name,
                            Market = item.IUVMarketCode,
                            SubjectName = item.MarketName,
                            SubjectCode = item.Underlying,
                        };
                        leftList.Add(monitor);
                   


                }
            }

            ((MultipleCombRiskManager)container).ClassificationSetting.UserDefinedSetting.LeftMonitors = leftList;
        }
        /// <summary>
        /// BuildMonitors reads this.Container, so it runs after the base call.
        /// </summary>
        public override void SetContainer(IContainer container)
        {
            base.SetContainer(container);
            this.BuildMonitors();
        }
    }
}
