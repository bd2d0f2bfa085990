// Stand-in for the IUV quote platform: not served by any package registry.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Linq;
using System.Windows.Controls;
using IUV.Common.Models;
using IUV.Core;

namespace IUV.Component.Quote
{
    /// <summary>The kinds of chart the platform's stock chart can draw.</summary>
    public enum StockChartType
    {
        KLine,
        KLineMinutes,
        KLine5Minutes,
        KLine15Minutes,
        KLine30Minutes,
        KLine60Minutes,
        KLineDay,
        KLineWeekly,
        KLineMonthly,
        MinuteK,
        Tick,
        Line,
        Mountain,
        Fenshi,
        TodayMinute,
        History,
        Form,
        MHLine,
        Column,
        Copper,
    }

    /// <summary>Settings of the stock chart.</summary>
    public static class StockChartProperties
    {
        /// <summary>Whether indicator formulas are evaluated by the formula engine.</summary>
        public static bool UseQFormulaEngine { get; set; }

        public static readonly DependencyProperty ShowVolumePanelProperty = DependencyProperty.RegisterAttached(
            "ShowVolumePanel", typeof(bool), typeof(StockChartProperties), new PropertyMetadata(true, OnShowVolumePanelChanged));

        public static bool GetShowVolumePanel(DependencyObject element)
        {
            return (bool)element.GetValue(ShowVolumePanelProperty);
        }

        public static void SetShowVolumePanel(DependencyObject element, bool value)
        {
            element.SetValue(ShowVolumePanelProperty, value);
        }

        private static void OnShowVolumePanelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as IuvQuoteStockChart)?.Chart.ShowVolume((bool)e.NewValue);
        }
    }

    /// <summary>
    /// A quote component showing one product (StockCodeKey) or a group of products (GroupStockCodeKey).
    /// The stand-in holds the codes; it draws no quote data (the stock chart keeps its product's).
    /// </summary>
    public class IuvQuoteControl : Control
    {
        public static readonly DependencyProperty StockCodeKeyProperty = DependencyProperty.Register(
            "StockCodeKey", typeof(QuoteCode), typeof(IuvQuoteControl), new PropertyMetadata(null));

        public static readonly DependencyProperty GroupStockCodeKeyProperty = DependencyProperty.Register(
            "GroupStockCodeKey", typeof(List<QuoteCode>), typeof(IuvQuoteControl), new PropertyMetadata(null));

        public QuoteCode StockCodeKey
        {
            get { return (QuoteCode)GetValue(StockCodeKeyProperty); }
            set { SetValue(StockCodeKeyProperty, value); }
        }

        public List<QuoteCode> GroupStockCodeKey
        {
            get { return (List<QuoteCode>)GetValue(GroupStockCodeKeyProperty); }
            set { SetValue(GroupStockCodeKeyProperty, value); }
        }
    }

    /// <summary>
    /// The stock chart: a price panel above an optional volume panel. When its product
    /// (StockCodeKey) or its chart type (the period, set by the chart type selector beside it)
    /// changes, it asks the quote platform for the period's candles, or for the trend, and keeps them.
    /// </summary>
    public class IuvQuoteStockChart : IuvQuoteControl
    {
        public static readonly DependencyProperty ChartTypeProperty = DependencyProperty.Register(
            "ChartType", typeof(StockChartType), typeof(IuvQuoteStockChart), new PropertyMetadata(StockChartType.KLine, (d, e) => ((IuvQuoteStockChart)d).Load()));

        static IuvQuoteStockChart()
        {
            StockCodeKeyProperty.OverrideMetadata(typeof(IuvQuoteStockChart), new PropertyMetadata(null, (d, e) => ((IuvQuoteStockChart)d).Load()));
        }

        public IuvQuoteStockChart()
        {
            Chart = new StockChartSurface();
        }

        public StockChartSurface Chart { get; private set; }

        public StockChartType ChartType
        {
            get { return (StockChartType)GetValue(ChartTypeProperty); }
            set { SetValue(ChartTypeProperty, value); }
        }

        /// <summary>The candles of the product's period (empty while the chart shows a trend).</summary>
        public IList<KLineInfo> KLines { get; private set; } = new List<KLineInfo>();

        /// <summary>The product's trend (empty while the chart shows candles).</summary>
        public IList<TrendInfo> Trend { get; private set; } = new List<TrendInfo>();

        /// <summary>The chart types that draw the day's trend; the others draw candles.</summary>
        private static bool IsTrend(StockChartType type)
        {
            return type == StockChartType.Fenshi || type == StockChartType.TodayMinute || type == StockChartType.Line || type == StockChartType.Mountain;
        }

        /// <summary>The candle period of a chart type: minutes for the minute types, else the day, week or month.</summary>
        private static KLinePeriod Period(StockChartType type)
        {
            switch (type)
            {
                case StockChartType.KLineMinutes:
                case StockChartType.MinuteK: return KLinePeriod.min1;
                case StockChartType.KLine5Minutes: return KLinePeriod.min5;
                case StockChartType.KLine15Minutes: return KLinePeriod.min15;
                case StockChartType.KLine30Minutes: return KLinePeriod.min30;
                case StockChartType.KLine60Minutes: return KLinePeriod.min60;
                case StockChartType.KLineWeekly: return KLinePeriod.WEEK;
                case StockChartType.KLineMonthly: return KLinePeriod.MONTH;
                default: return KLinePeriod.Day;
            }
        }

        private void Load()
        {
            var key = StockCodeKey;
            if (key == null)
                return;
            if (IsTrend(ChartType))
            {
                KLines = new List<KLineInfo>();
                Trend = IuvContext.QuoteAdapter.GetTrend(key.ProdCode, key.MarketCode) ?? new List<TrendInfo>();
            }
            else
            {
                Trend = new List<TrendInfo>();
                KLines = IuvContext.QuoteAdapter.GetKLineByOffset(key.ProdCode, key.MarketCode, Period(ChartType)) ?? new List<KLineInfo>();
            }
        }
    }

    /// <summary>The panels of a stock chart, top to bottom.</summary>
    public class StockChartSurface
    {
        private readonly FrameworkElement pricePanel = new Border();
        private readonly FrameworkElement volumePanel = new Border();
        private bool volumeShown = true;

        /// <summary>The price panel, then the volume panel while it is shown.</summary>
        public IEnumerable<FrameworkElement> PanelsCollection
        {
            get { return volumeShown ? new[] { pricePanel, volumePanel } : new[] { pricePanel }; }
        }

        internal void ShowVolume(bool show)
        {
            volumeShown = show;
        }
    }

    /// <summary>Chooses the chart type among ChartTypeCollection; raises ChartTypeChanged when it changes.</summary>
    public class IuvQuoteChartTypeSelector : Control
    {
        public static readonly RoutedEvent ChartTypeChangedEvent = EventManager.RegisterRoutedEvent(
            "ChartTypeChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(IuvQuoteChartTypeSelector));

        public static readonly DependencyProperty ChartTypeProperty = DependencyProperty.Register(
            "ChartType", typeof(StockChartType), typeof(IuvQuoteChartTypeSelector),
            new PropertyMetadata(StockChartType.KLine, OnChartTypeChanged));

        /// <summary>The stock charts beside the selector take its type, then ChartTypeChanged is raised.</summary>
        private static void OnChartTypeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var selector = (IuvQuoteChartTypeSelector)d;
            foreach (var chart in ((selector.Parent as Panel)?.Children.OfType<IuvQuoteStockChart>() ?? Enumerable.Empty<IuvQuoteStockChart>()))
                chart.ChartType = selector.ChartType;
            selector.RaiseEvent(new RoutedEventArgs(ChartTypeChangedEvent, d));
        }

        public static readonly DependencyProperty ChartTypeCollectionProperty = DependencyProperty.Register(
            "ChartTypeCollection", typeof(ObservableCollection<StockChartType>), typeof(IuvQuoteChartTypeSelector), new PropertyMetadata(null));

        public event RoutedEventHandler ChartTypeChanged
        {
            add { AddHandler(ChartTypeChangedEvent, value); }
            remove { RemoveHandler(ChartTypeChangedEvent, value); }
        }

        public StockChartType ChartType
        {
            get { return (StockChartType)GetValue(ChartTypeProperty); }
            set { SetValue(ChartTypeProperty, value); }
        }

        public ObservableCollection<StockChartType> ChartTypeCollection
        {
            get { return (ObservableCollection<StockChartType>)GetValue(ChartTypeCollectionProperty); }
            set { SetValue(ChartTypeCollectionProperty, value); }
        }
    }

    /// <summary>A product's quote snapshot.</summary>
    public class IuvQuoteSnapshot : IuvQuoteControl
    {
    }

    /// <summary>A product's best bid and offer.</summary>
    public class IuvQuoteSimpleBidOffer : IuvQuoteControl
    {
    }

    /// <summary>A product's latest ticks.</summary>
    public class IuvQuoteSimpleTick : IuvQuoteControl
    {
    }

    /// <summary>The spread chart of a group of products, tick by tick.</summary>
    public class IuvQuoteSpreadsChartByTick : IuvQuoteControl
    {
    }

    /// <summary>The price clicked on a bid/offer ladder.</summary>
    public class IuvQuoteBidOfferEventArgs : System.EventArgs
    {
        public IuvQuoteBidOfferEventArgs(string price)
        {
            Price = price;
        }

        public string Price { get; private set; }
    }

    /// <summary>A product's bid/offer ladder; the stand-in draws no prices, so none is clicked.</summary>
    public class IuvQuoteBidOffer : IuvQuoteControl
    {
        public event System.EventHandler<IuvQuoteBidOfferEventArgs> IuvQuotePriceClicked;
    }
}
