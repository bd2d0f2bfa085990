using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using System.Windows;
using System.Windows.Media;

namespace Prironor.Plugin.Trade
{
    /// <summary>
    /// Helpers the order-entry screens use on quotes and on the visual tree.
    /// </summary>
    public static class TradeExtensions
    {
        /// <summary>
        /// Hedge model of a contract: spread ("SP") and arbitrage ("AA") combination contracts
        /// have their own; every other contract is HE.
        /// </summary>
        public static HedgeModelType HQHedgeModelType(this RspQryHQSnapshot hq)
        {
            switch (hq?.SpOrArb)
            {
                case "SP": return HedgeModelType.SP;
                case "AA": return HedgeModelType.AA;
                default: return HedgeModelType.HE;
            }
        }

        /// <summary>The combination shift choice shows only for combination contracts.</summary>
        public static Visibility HQShiftVisibility(this RspQryHQSnapshot hq)
        {
            return string.IsNullOrEmpty(hq?.CombCodeId) ? Visibility.Collapsed : Visibility.Visible;
        }

        /// <summary>First descendant of type T (depth first), or null.</summary>
        public static T FindVisualChild<T>(this DependencyObject parent) where T : DependencyObject
        {
            if (parent == null) return null;
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                if (child is T found) return found;
                var deeper = FindVisualChild<T>(child);
                if (deeper != null) return deeper;
            }
            return null;
        }

        /// <summary>Nearest ancestor of type T, or null.</summary>
        public static T GetVisualParent<T>(this DependencyObject child) where T : DependencyObject
        {
            var parent = child == null ? null : VisualTreeHelper.GetParent(child);
            while (parent != null && !(parent is T))
            {
                parent = VisualTreeHelper.GetParent(parent);
            }
            return parent as T;
        }
    }
}
