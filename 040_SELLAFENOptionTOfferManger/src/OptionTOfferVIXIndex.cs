/*
 * A chart control is bound to one quote code. It listens to the shared quote adapter's published
 * snapshots, keeps only those whose product code matches StockCodeKey, and copies each match's
 * codes back into that key. Chart parts are looked up by name once the template is applied.
 * StockCodeKey must be set before SetCodeSubscrib is called, because that method passes it to the
 * adapter's subscription by product code.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Newtonsoft.Json;
using IUV.Common.Models;
using IUV.Component.Quote;
using HSUCF.WPF.Core;

namespace SELLAFEN.OptionTOfferManger
{
    public class OptionTOfferVIXIndex : QCControl
    {
        static OptionTOfferVIXIndex()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(OptionTOfferVIXIndex), new System.Windows.FrameworkPropertyMetadata(typeof(OptionTOfferVIXIndex)));
        }
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            InitChart();
        }
        public OptionTOfferVIXIndex()
        {
            // Removing before adding only matches a handler bound to this same instance. Because
            // the event lives on a global adapter, the handler keeps this control referenced for
            // as long as it stays attached.
            IUV.Core.IuvContext.QuoteAdapter.OnPublished -= new IUV.Adapter.Quote.OnQuotePublishedEventHandler(Onpublished);
            IUV.Core.IuvContext.QuoteAdapter.OnPublished += new IUV.Adapter.Quote.OnQuotePublishedEventHandler(Onpublished);
        }
        private QuoteCode _StockCode;//标的码表
        [JsonIgnore]
        [CloneIgnore]
        public QuoteCode StockCodeKey
        {
            get
            {
                return _StockCode;
            }
            set
            {
                _StockCode = value;
            }
        }

        [JsonIgnore]
        public ICommand CloseSnapshotChartCommand
        {
            get
            {
                // A new RelayCommand is built on every read, and executing it calls OnClosed.
                return new RelayCommand(() =>
                {
                    this.OnClosed();
                });
            }
        }

        /// <summary>
        /// 更新分時走勢圖
        /// </summary> 
        private void Onpublished(object sender, QuoteSnapshot snapshot)
        {
            // Snapshots arrive for every published product. Those for other codes, and any that
            // arrive before a key is set, are ignored.
            if (StockCodeKey == null)
                return;
            if (StockCodeKey.ProdCode != snapshot.ProdCode)
                return;
            UpdateTimeSharingWireChart(snapshot);
        }

        public void UpdateTimeSharingWireChart(QuoteSnapshot snapshot)
        {
            // ProdCode already equals the snapshot's here, so in effect only MarketCode changes.
            // Nothing is redrawn by this method.
            StockCodeKey.ProdCode = snapshot.ProdCode;
            StockCodeKey.MarketCode = snapshot.MarketCode;
        }

        public void SetCodeSubscrib()
        {
            IUV.Core.IuvContext.QuoteAdapter.Subscribe(StockCodeKey, this, IUV.Common.Models.SubscribeType.ByProdCode);
        }

        private IuvQuoteChartTypeSelector _TimeSharingWireChart;
        public IuvQuoteChartTypeSelector TimeSharingWireChart
        {
            get
            {
                return _TimeSharingWireChart;
            }
            set
            {
                _TimeSharingWireChart = value;
            }
        }
        private IuvQuoteStockChart _IuvQuoteStockChart;
        public IuvQuoteStockChart IuvQuoteStockChart
        {
            get
            {
                return _IuvQuoteStockChart;
            }
            set
            {
                _IuvQuoteStockChart = value;
            }
        }
        public void InitTimeSharingChart()
        {
            TimeSharingWireChart = new IuvQuoteChartTypeSelector();
            // This builds a standalone selector that offers the today-minute and history chart
            // types. If InitChart runs afterwards, it replaces this property with the template
            // part.
            TimeSharingWireChart.ChartTypeCollection = new ObservableCollection<StockChartType>();
            TimeSharingWireChart.ChartTypeCollection.Add(StockChartType.TodayMinute);
            TimeSharingWireChart.ChartTypeCollection.Add(StockChartType.History);
        }
        public void InitChart()
        {
            // The "as" casts leave a property null when the template lacks a part of that name or
            // type. This runs from OnApplyTemplate, the first point at which template parts exist.
            TimeSharingWireChart = this.Template.FindName("StockChart", this) as IuvQuoteChartTypeSelector;
            IuvQuoteStockChart = this.Template.FindName("IuvQuoteStockChart", this) as IuvQuoteStockChart;
        }
    }
}
