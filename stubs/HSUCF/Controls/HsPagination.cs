// Stand-in for the HSUCF host framework: not served by any package registry.
using System;
using System.Windows;
using System.Windows.Controls;

namespace HSUCF.WPF.Controls
{
    public delegate void PageIndexChangedEventHandler(DependencyObject sender, PageIndexChangedEventArgs e);

    public class PageIndexChangedEventArgs : EventArgs
    {
        public PageIndexChangedEventArgs(int oldPageIndex, int newPageIndex)
        {
            OldPageIndex = oldPageIndex;
            NewPageIndex = newPageIndex;
        }

        public int OldPageIndex { get; }
        public int NewPageIndex { get; }
    }

    /// <summary>A pager: a 1-based CurrentPageIndex over pages of PageSize rows; the look comes from the application's style.</summary>
    public class HsPagination : Control
    {
        public static readonly DependencyProperty PageSizeProperty = DependencyProperty.Register(
            nameof(PageSize), typeof(int), typeof(HsPagination), new PropertyMetadata(20));

        public static readonly DependencyProperty CurrentPageIndexProperty = DependencyProperty.Register(
            nameof(CurrentPageIndex), typeof(int), typeof(HsPagination),
            new FrameworkPropertyMetadata(1, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnCurrentPageIndexChanged));

        public int PageSize
        {
            get { return (int)GetValue(PageSizeProperty); }
            set { SetValue(PageSizeProperty, value); }
        }

        public int CurrentPageIndex
        {
            get { return (int)GetValue(CurrentPageIndexProperty); }
            set { SetValue(CurrentPageIndexProperty, value); }
        }

        public event PageIndexChangedEventHandler PageIndexChanged;

        private static void OnCurrentPageIndexChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var pager = (HsPagination)d;
            pager.PageIndexChanged?.Invoke(pager, new PageIndexChangedEventArgs((int)e.OldValue, (int)e.NewValue));
        }
    }
}
