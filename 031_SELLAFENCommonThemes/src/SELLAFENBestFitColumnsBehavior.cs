/*
 * Auto-sizes a DevExpress TableView's columns when the view becomes visible, when the grid's
 * ItemsSource or DataContext changes, and when the current source collection raises
 * CollectionChanged. Every trigger goes through BestFitColumns, which queues the resize on the
 * dispatcher instead of running it inline. OnAttached dereferences the view's Grid, so Grid must
 * be non-null when the behavior attaches.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Interactivity;
using System.Windows.Threading;
using DevExpress.Xpf.Grid;
using SELLAFEN.Common.Themes;

namespace SELLAFEN.Common.Themes
{
    /// <summary>
    /// TableView Behavior 实现首次加载后，或从非当前Tab切换至当前Tab后，或选择数据集改变后，自动调整列宽
    /// </summary>
    public class SELLAFENBestFitColumnsBehavior : Behavior<TableView>
    {
        /// <summary>
        /// Kept so that OnDetaching and callbacks queued by BestFitColumns can still reach the
        /// view.
        /// </summary>
        private TableView _associatedObject;
        protected override void OnAttached()
        {
            _associatedObject = AssociatedObject;
            _associatedObject.IsVisibleChanged += OnIsVisibleChanged;

            RegisterGirdDataSourceChanged();
            RegisterItemsSourceCollectionChanged();

            base.OnAttached();
        }

        protected override void OnDetaching()
        {
            _associatedObject.IsVisibleChanged -= OnIsVisibleChanged;
            DependencyPropertyDescriptor.FromProperty(DataControlBase.ItemsSourceProperty, typeof(GridControl)).RemoveValueChanged(_associatedObject.Grid, OnGridDataSourceChanged);
            DependencyPropertyDescriptor.FromProperty(FrameworkElement.DataContextProperty, typeof(GridControl)).RemoveValueChanged(_associatedObject.Grid, OnTabControlSelectionChanged);

            base.OnDetaching();
        }

        private void OnIsVisibleChanged(object o, DependencyPropertyChangedEventArgs s)
        {
            // Only a change to visible triggers a resize; becoming hidden does nothing.
            if ((bool)s.NewValue && AssociatedObject.IsVisible)
            {
                BestFitColumns();
            }
        }

        private void RegisterGirdDataSourceChanged()
        {
            DependencyPropertyDescriptor.FromProperty(DataControlBase.ItemsSourceProperty, typeof(GridControl)).AddValueChanged(_associatedObject.Grid, OnGridDataSourceChanged);
            DependencyPropertyDescriptor.FromProperty(FrameworkElement.DataContextProperty, typeof(GridControl)).AddValueChanged(_associatedObject.Grid, OnTabControlSelectionChanged);
        }

        private void OnCollectionChanged(object o, NotifyCollectionChangedEventArgs s)
        {
            BestFitColumns();
        }

        private void RegisterItemsSourceCollectionChanged()
        {
            var observableSource = _associatedObject.Grid.ItemsSource as INotifyCollectionChanged;
            if (observableSource != null)
            {
                // Sources without INotifyCollectionChanged, such as plain arrays, get no per-item
                // trigger; for them only replacing the source resizes.
                observableSource.CollectionChanged += OnCollectionChanged;
            }
        }

        private void BestFitColumns()
        {
            // ApplicationIdle defers the resize until pending higher-priority work such as layout
            // and rendering is done, so widths are measured from laid-out rows. Each trigger
            // queues its own call.
            Application.Current.Dispatcher.BeginInvoke(new Action(() => _associatedObject.BestFitColumns()), DispatcherPriority.ApplicationIdle);
        }

        private void OnGridDataSourceChanged(object o, EventArgs s)
        {
            BestFitColumns();
            RegisterItemsSourceCollectionChanged();
        }

        private void OnTabControlSelectionChanged(object o, EventArgs s)
        {
            BestFitColumns();
        }
    }
}
