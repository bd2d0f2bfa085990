using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.Common.Extend;
using Prironor.DataModel.Hq.Rsponse;

namespace Prironor.Plugin.Trade.ViewModel
{
    /// <summary>
    /// One node of the selection tree: an exchange (Object: its exchange type), a product (Object:
    /// its product code) or a contract (Object: its snapshot).
    /// </summary>
    public class SelectTreeNode : ViewModelBase
    {
        public SelectTreeNode(object obj, string displayName)
        {
            Object = obj;
            DisplayName = displayName;
            Children = new ObservableCollection<SelectTreeNode>();
            IsVisible = true;
        }

        public object Object { get; private set; }

        public string DisplayName { get; private set; }

        public ObservableCollection<SelectTreeNode> Children { get; private set; }

        public bool IsChecked
        {
            get { return GetValue(() => IsChecked); }
            set { SetValue(() => IsChecked, value); }
        }

        /// <summary>Whether the node passes the filter text (a parent shows while a child does).</summary>
        public bool IsVisible
        {
            get { return GetValue(() => IsVisible); }
            set { SetValue(() => IsVisible, value); }
        }
    }

    /// <summary>
    /// The tree of SelectDialog: exchanges, with their products when withProducts, and the products'
    /// contracts when withContracts, built from the code table. The filter hides the nodes whose
    /// name does not contain the text.
    /// </summary>
    public class SelectDialogVM : ViewModelBase
    {
        public SelectDialogVM(bool withProducts, bool withContracts)
        {
            RootCodeCollection = new ObservableCollection<SelectTreeNode>();
            foreach (var exchange in PublicDataService.GetInstance().GetAllMarketCode().Where(c => c != null && !string.IsNullOrEmpty(c.ExchangeType)).GroupBy(c => c.ExchangeType))
            {
                var exchangeNode = new SelectTreeNode(exchange.Key, exchange.Key.GetExchangeTypeAbbrName());
                if (withProducts)
                {
                    foreach (var product in exchange.Where(c => !string.IsNullOrEmpty(c.HqTypeCode)).GroupBy(c => c.HqTypeCode))
                    {
                        var productNode = new SelectTreeNode(product.Key, product.Key);
                        if (withContracts)
                        {
                            foreach (RspQryHQSnapshot contract in product)
                            {
                                productNode.Children.Add(new SelectTreeNode(contract, contract.Code + " " + contract.CodeName));
                            }
                        }
                        exchangeNode.Children.Add(productNode);
                    }
                }
                RootCodeCollection.Add(exchangeNode);
            }
        }

        public ObservableCollection<SelectTreeNode> RootCodeCollection { get; private set; }

        public ICommand FilterChangedCmd
        {
            get { return new RelayCommand<string>(Filter); }
        }

        private static bool Filter(SelectTreeNode node, string text)
        {
            bool childShown = false;
            foreach (SelectTreeNode child in node.Children)
            {
                childShown |= Filter(child, text);
            }
            node.IsVisible = childShown || string.IsNullOrEmpty(text) || (node.DisplayName ?? "").IndexOf(text, System.StringComparison.OrdinalIgnoreCase) >= 0;
            return node.IsVisible;
        }

        private void Filter(string text)
        {
            foreach (SelectTreeNode node in RootCodeCollection)
            {
                Filter(node, text?.Trim());
            }
        }
    }
}
