/*
 * Resizes a DevExpress TableView's columns to fit their content in several cases: when the view
 * becomes visible, when its grid's ItemsSource or DataContext changes, or when the bound
 * collection raises CollectionChanged. Every trigger goes through BestFitColumns, which posts the
 * resize to the dispatcher at ApplicationIdle so it runs after pending layout and binding work.
 * The view is cached in _TableView on attach, and the property handlers are registered on
 * _TableView.Grid, so the view must already belong to a grid when the behavior is attached.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace SELLAFEN.Common
{
    /// <summary>
    /// 当捕获绑定数据集时，重置列宽度
    /// </summary>
    public class BestFitColumnsBehavior : Behavior<DevExpress.Xpf.Grid.TableView>
    {
        /// <summary>
        /// Cached AssociatedObject, used by the handlers and by OnDetaching to reach the view and
        /// its Grid.
        /// </summary>
        TableView _TableView;

        protected override void OnAttached()
        {
            this._TableView = AssociatedObject;
            this._TableView.IsVisibleChanged += IsVisibleChanged;
            // Grid property handlers are registered first, then the collection already bound at
            // attach time is subscribed, so a source set before attaching is also tracked.
            AttachItemsSourceHandler();
            this.AttachHandlerToDataSourceCollectionChanged();
            base.OnAttached();
        }

        protected override void OnDetaching()
        {
            this._TableView.IsVisibleChanged -= IsVisibleChanged;
            DependencyPropertyDescriptor.FromProperty(DevExpress.Xpf.Grid.GridControl.ItemsSourceProperty, typeof(GridControl)).
                RemoveValueChanged(this._TableView.Grid, Grid_ItemsSourceChanged);
            DependencyPropertyDescriptor.FromProperty(GridControl.DataContextProperty, typeof(GridControl)).
                RemoveValueChanged(this._TableView.Grid, Grid_DataContextSourceChanged);
            base.OnDetaching();
        }

        /// <summary>
        /// 当显示不可见需要重绘后序可见时，重置列宽度
        /// </summary>
        private void IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // NewValue holds the new IsVisible; columns are fitted only when the view turns
            // visible, because a hidden view has nothing laid out to measure.
            bool isVisible = (bool)e.NewValue;
            if (isVisible && AssociatedObject.IsVisible)
            {
                this.BestFitColumns();
            }
        }

        private void AttachItemsSourceHandler()
        {
            //添加GridControl数据源变更事件，控件单绑定时使用的此事件重置宽度
            DependencyPropertyDescriptor.FromProperty(DevExpress.Xpf.Grid.GridControl.ItemsSourceProperty, typeof(GridControl)).
                AddValueChanged(this._TableView.Grid, Grid_ItemsSourceChanged);
            DependencyPropertyDescriptor.FromProperty(GridControl.DataContextProperty, typeof(GridControl)).
                AddValueChanged(this._TableView.Grid, Grid_DataContextSourceChanged);
        }

        /// <summary>
        /// 宽度随着数据变化而变化
        /// </summary>
        private void AttachHandlerToDataSourceCollectionChanged()
        {
            // Only sources implementing INotifyCollectionChanged, such as ObservableCollection,
            // are subscribed; a plain list or a null source adds no handler, so later item changes
            // won't refit the columns.
            System.Collections.Specialized.INotifyCollectionChanged source = base.AssociatedObject.Grid.ItemsSource as System.Collections.Specialized.INotifyCollectionChanged;
            if (source != null)
            {
                source.CollectionChanged += _AssociatedObject_CollectionChanged;
            }
        }

        /// <summary>
        /// 设置最佳宽度
        /// </summary>
        private void BestFitColumns()
        {
            // ApplicationIdle defers the fit until the dispatcher has finished higher-priority
            // work such as layout and rendering. Several triggers in a row each queue their own
            // call.
            Application.Current.Dispatcher.BeginInvoke(new System.Action(() =>
            {
                this._TableView.BestFitColumns();
            }),
            System.Windows.Threading.DispatcherPriority.ApplicationIdle
            );
        }

        private void _AssociatedObject_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            BestFitColumns();
        }

        /// <summary>
        /// 绑定对象数据源变更事件
        /// </summary>
        private void Grid_ItemsSourceChanged(object sender, System.EventArgs e)
        {
            // Fits columns for the new data, then subscribes to the new source's CollectionChanged
            // so that later item changes also trigger a refit.
            BestFitColumns();
            AttachHandlerToDataSourceCollectionChanged();
        }

        private void Grid_DataContextSourceChanged(object sender, System.EventArgs e)
        {
            // A DataContext change usually rebinds the data, so columns are refitted.
            BestFitColumns();
        }
    }
}
