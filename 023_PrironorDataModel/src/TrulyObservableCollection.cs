/*
 * Extends ObservableCollection so listeners also hear when an item's own properties change. Each
 * item's PropertyChanged is subscribed when the item is added and unsubscribed when it is removed
 * or cleared. RealChanged is raised with null sender and null args on any membership change, and
 * with Replace args holding the item and its index when an item reports a property change.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;


namespace Prironor.DataModel
{
    /// <summary>
    /// 完全可观察多重集合。 将多集合封装起来，属性发生改变时进行查询并且重新封装。 可以防止多重集合内部数据变化时更新主键与外键。 
    /// 市场搜索表格数据
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public sealed class TrulyObservableCollection<T> : ObservableCollection<T>
        where T : INotifyPropertyChanged
    {
        public event NotifyCollectionChangedEventHandler RealChanged;

        public TrulyObservableCollection()
        {
            CollectionChanged += FullObservableCollectionCollectionChanged;
        }

        /// <summary>
        /// Chaining to this() attaches the collection handler before the loop, so the items added
        /// here are subscribed too. The items must not be null.
        /// </summary>
        public TrulyObservableCollection(IEnumerable<T> pItems) : this()
        {
            foreach (var item in pItems)
            {
                this.Add(item);
            }
        }

        /// <summary>
        /// Clear raises a Reset change with no OldItems, so each item is unsubscribed here first,
        /// before the base class empties the list.
        /// </summary>
        protected override void ClearItems()
        {
            foreach (T item in this)
            {
                item.PropertyChanged -= ItemPropertyChanged;
            }
            base.ClearItems();
        }

        private void FullObservableCollectionCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {

            if (e.NewItems != null)
            {
                foreach (Object item in e.NewItems)
                {
                    (item as INotifyPropertyChanged).PropertyChanged += ItemPropertyChanged;
                }
            }
            if (e.OldItems != null)
            {
                foreach (Object item in e.OldItems)
                {
                    (item as INotifyPropertyChanged).PropertyChanged -= ItemPropertyChanged;
                }
            }
            if (RealChanged != null)
            {
                // On this path handlers get null for both sender and args, so they must not read
                // either.
                RealChanged(null, null);
            }
        }

        // 
        // Summary:
        //     Called when property changed.
        // 
        // Parameters:
        //   sender:
        //     The sender.
        //   e:
        //     The System.ComponentModel.PropertyChangedEventArgs instance containing the
        //     event data.
        private void ItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // An item added twice is subscribed twice, so one property change raises RealChanged
            // twice, both times with the index of its first occurrence from IndexOf.
            NotifyCollectionChangedEventArgs args = new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, sender, sender, this.IndexOf((T)sender));
            if (RealChanged != null)
            {
                RealChanged(this, args);
            }
        }
    }

}
