/*
 * Defines an attached property for DevExpress TableViews: assigning a non-null ActionCollection
 * clears the view's ColumnMenuCustomizations and copies the collection's actions into it.
 */
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Grid;
using System.Collections.ObjectModel;
using System.Windows;

namespace SELLAFEN.Common
{
    public class StylizedHelper
    {

        public static readonly DependencyProperty ActionCollectionProperty;
        public static ActionCollection GetActionCollection(DependencyObject obj)
        {
            return (ActionCollection)obj.GetValue(ActionCollectionProperty);
        }

        public static void SetActionCollection(DependencyObject obj, ActionCollection value)
        {
            obj.SetValue(ActionCollectionProperty, value);
        }

        static StylizedHelper()
        {
            ActionCollectionProperty = DependencyProperty.RegisterAttached("ActionCollection", typeof(ActionCollection), typeof(StylizedHelper), new FrameworkPropertyMetadata(null, OnActionCollectionChanged));
        }

        static void OnActionCollectionChanged(DependencyObject s, DependencyPropertyChangedEventArgs e)
        {
            // Only TableView targets are affected; on any other element, or when the new value is
            // null, existing customizations are left as they are.
            var grid = s as TableView;
            if (grid == null)
                return;
            var action = e.NewValue as ActionCollection;
            if (action != null)
            {
                var col = grid.ColumnMenuCustomizations;
                col.Clear();
                // Items are copied once, at assignment; Collection<T> raises no change
                // notifications, so actions added later are not carried over.
                foreach (var item in action)
                {
                    col.Add(item);
                }
            }
        }
    }


    public class ActionCollection : Collection<IBarManagerControllerAction>
    {
    }
}
