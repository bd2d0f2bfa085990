/*
 * Holds settings chosen in a view: a user taken from all client users, a multiple starting at 1,
 * and lists of exchange, product and contract filters, each with a selected item and a
 * disable-others flag. Add commands open a SelectDialog over a code tree, copy the checked nodes
 * at one tree depth into the matching list and skip duplicates. Remove commands drop the selected
 * item and are enabled only while an item is selected.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using HSUCF.WPF.Core;
using HSUCF.WPF.Controls;
using Prironor.Business.Core.Services;
using Prironor.Common.Extend;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Plugin.Trade.Model;
using Prironor.Plugin.Trade.View;

namespace Prironor.Plugin.Trade.ViewModel
{
    public class ConfigTracerVM : ViewModelBase
    {
        private UserBase _user;
        private double _multiple;
        private bool _isNew;
        private ExchangeFilter _exchangeFilter;
        private ProductFilter _productFilter;
        private ContractFilter _contractFilter;

        private bool _disableOtherExchanges;
        private bool _disableOtherProducts;
        private bool _disableOtherContracts;

        public ObservableCollection<UserBase> Users { get; set; }

        public UserBase User
        {
            get { return _user; }
            set
            {
                _user = value;
                OnPropertyChanged("User");
            }
        }

        public double Multiple
        {
            get { return _multiple; }
            set
            {
                _multiple = value;
                OnPropertyChanged("Multiple");
            }
        }

        public bool IsNew
        {
            get { return _isNew; }
            set
            {
                _isNew = value;
                OnPropertyChanged("IsNew");
            }
        }

        public ObservableCollection<ExchangeFilter> ExchangeFilters { get; set; }

        public ObservableCollection<ProductFilter> ProductFilters { get; set; }

        public ObservableCollection<ContractFilter> ContractFilters { get; set; }


        public ExchangeFilter ExchangeFilter
        {
            get { return _exchangeFilter; }
            set
            {
                _exchangeFilter = value;
                OnPropertyChanged("ExchangeFilter");
            }
        }

        public ProductFilter ProductFilter
        {
            get { return _productFilter; }
            set
            {
                _productFilter = value;
                OnPropertyChanged("ProductFilter");
            }
        }

        public ContractFilter ContractFilter
        {
            get { return _contractFilter; }
            set
            {
                _contractFilter = value;
                OnPropertyChanged("ContractFilter");
            }
        }

        public bool DisableOtherExchanges
        {
            get { return _disableOtherExchanges; }
            set
            {
                _disableOtherExchanges = value;
                OnPropertyChanged(" DisableOtherExchanges");
            }
        }

        public bool DisableOtherProducts
        {
            get { return _disableOtherProducts; }
            set
            {
                _disableOtherProducts = value;
                OnPropertyChanged(" DisableOtherProducts");
            }
        }

        public bool DisableOtherContracts
        {
            get { return _disableOtherContracts; }
            set
            {
                _disableOtherContracts = value;
                OnPropertyChanged(" DisableOtherContracts");
            }
        }

        public ConfigTracerVM()
        {
            // Users is a snapshot of the client service's users taken at construction; User starts
            // as the first of them, or null when there are none.
            this.Users = new ObservableCollection<UserBase>(ClientService.GetInstance().GetAllUsers());
            User = Users.FirstOrDefault();
            // Multiple starts at 1; the setter does no range check, so any double bound from the
            // view is stored.
            Multiple = 1;
            ExchangeFilters = new ObservableCollection<ExchangeFilter>();
            ProductFilters = new ObservableCollection<ProductFilter>();
            ContractFilters = new ObservableCollection<ContractFilter>();
            DisableOtherExchanges = false;
            DisableOtherProducts = false;
            DisableOtherContracts = false;
        }

        #region Commands

        /// <summary>
        /// Each read of this property builds a new RelayCommand; the handler receives the UIElement
        /// passed as the command parameter and uses its HsWindow visual parent as the dialog owner.
        /// </summary>
        public ICommand AddExchangeFilterCmd
        {
            get
            {
                return new RelayCommand<UIElement>(AddExchangeFilter);
            }
        }

        void AddExchangeFilter(UIElement owner)
        {
            // Any exception from opening the dialog or reading its tree is caught and dropped, and
            // filters added before it stay in the list. The product and contract handlers have no
            // such catch.
            try
            {
                // The dialog's view model gets both flags false, and only the root nodes of its
                // tree are read afterwards, each checked root giving an exchange code from its
                // object's string form.
                var dlg = new SelectDialog();
                var vm = new SelectDialogVM(false, false);
                dlg.DataContext = vm;
                dlg.Owner = owner.GetVisualParent<HsWindow>();
                dlg.Title = ResourceHelper.LoadString("strAddExchange");
                // Filters are added only when the dialog returns true; closing or cancelling it
                // changes nothing.
                var result = dlg.ShowDialog();
                if (result == true)
                {
                    foreach (var treeNode in vm.RootCodeCollection)
                    {
                        if (treeNode.IsChecked)
                        {
                            var filter = new ExchangeFilter(treeNode.Object.ToString(), treeNode.DisplayName);
                            // Exchanges already in the list are skipped, so adding the same one
                            // again leaves a single entry.
                            if (!this.ExchangeFilters.Any(f => f.Exchange == filter.Exchange))
                            {
                                this.ExchangeFilters.Add(filter);
                            }
                        }
                    }
                }
            }
            catch (System.Exception)
            {
            }
        }

        public ICommand RemoveExchangeFilterCmd
        {
            get
            {
                return new RelayCommand(RemoveExchangeFilter, CanRemoveExchange);
            }
        }

        /// <summary>
        /// Removal is enabled only while a filter is selected; the product and contract commands
        /// follow the same pattern.
        /// </summary>
        bool CanRemoveExchange()
        {
            return this.ExchangeFilter != null;
        }

        void RemoveExchangeFilter()
        {
            // Remove leaves the list unchanged if the selected item is no longer in it.
            this.ExchangeFilters.Remove(this.ExchangeFilter);
        }

        public ICommand AddProductFilterCmd
        {
            get
            {
                return new RelayCommand<UIElement>(AddProductFilter);
            }
        }

        void AddProductFilter(UIElement owner)
        {
            var dlg = new SelectDialog();
            // With flags (true, false) the code reads one level below the roots: every checked
            // child becomes a product filter, whether or not its parent is checked.
            var vm = new SelectDialogVM(true, false);
            dlg.DataContext = vm;
            dlg.Owner = owner.GetVisualParent<HsWindow>();
            dlg.Title = ResourceHelper.LoadString("strAddProduct");
            var result = dlg.ShowDialog();
            if (result == true)
            {
                foreach (var treeNode in vm.RootCodeCollection)
                {
                    foreach (var proTreeNode in treeNode.Children)
                    {
                        if (proTreeNode.IsChecked)
                        {
                            var filter = new ProductFilter(proTreeNode.Object.ToString(), proTreeNode.DisplayName);
                            // Duplicates are found by comparing each existing Product with the
                            // node object's string form, which is also the value passed to the
                            // filter constructor.
                            if (!this.ProductFilters.Any(f => f.Product == proTreeNode.Object.ToString()))
                            {
                                this.ProductFilters.Add(filter);
                            }
                        }
                    }
                }
            }
        }

        public ICommand RemoveProductFilterCmd
        {
            get
            {
                return new RelayCommand(RemoveProductFilter, CanRemoveProduct);
            }
        }

        bool CanRemoveProduct()
        {
            return this.ProductFilter != null;
        }

        void RemoveProductFilter()
        {
            this.ProductFilters.Remove(this.ProductFilter);
        }

        public ICommand AddContractFilterCmd
        {
            get
            {
                return new RelayCommand<UIElement>(AddContractFilter);
            }
        }

        void AddContractFilter(UIElement owner)
        {
            var dlg = new SelectDialog();
            // With flags (true, true) the code reads two levels below the roots; only checked
            // grandchildren whose object is an RspQryHQSnapshot become contract filters, and all
            // other nodes are skipped without notice.
            var vm = new SelectDialogVM(true, true);
            dlg.DataContext = vm;
            dlg.Owner = owner.GetVisualParent<HsWindow>();
            dlg.Title = ResourceHelper.LoadString("strAddContract");
            var result = dlg.ShowDialog();
            if (result == true)
            {
                foreach (var treeNode in vm.RootCodeCollection)
                {
                    foreach (var tTreeNode in treeNode.Children)
                    {
                        foreach (var treeNode1 in tTreeNode.Children)
                        {
                            if (treeNode1.IsChecked)
                            {
                                var contract = treeNode1.Object as RspQryHQSnapshot;
                                if (contract != null)
                                {
                                    // A contract is identified by exchange type and code together:
                                    // the same code on two exchanges gives two filters, while the
                                    // same pair checked twice gives one.
                                    var filter = new ContractFilter(contract.Code, contract.ExchangeType, treeNode1.DisplayName);
                                    if (!ContractFilters.Any(f => f.Exchange == contract.ExchangeType && f.Code == contract.Code))
                                    {
                                        ContractFilters.Add(filter);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        public ICommand RemoveContractFilterCmd
        {
            get
            {
                return new RelayCommand(RemoveContractFilter, CanRemoveContract);
            }
        }

        bool CanRemoveContract()
        {
            return this.ContractFilter != null;
        }

        /// <summary>
        /// Like the other removals, this only drops the item; the ContractFilter selection itself
        /// is not cleared here.
        /// </summary>
        void RemoveContractFilter()
        {
            this.ContractFilters.Remove(this.ContractFilter);
        }

        #endregion
    }
}
