/*
 * Holds shared WPF pieces for the trade controls. A base UserControl supplies a tool-placement
 * dependency property and a bubbling data-click routed event. A multi-value converter picks a
 * quote-level background by comparing that level's price with the latest price. Three routed-event
 * argument types carry a position, an order or a business record. A code suggestion provider loads
 * and sorts every market code once at construction, then answers autocomplete queries from that
 * snapshot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using Prironor.Plugin.Trade.Common;
using System.Collections;
using System.Collections.ObjectModel;
using Prironor.DataModel.Hq.Rsponse;
using System.Text.RegularExpressions;
using Prironor.Business.Cmd.Services;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Rsponse;
using Prironor.Plugin.Trade.Model;
using Prironor.CustomControls;


namespace Prironor.Plugin.Trade.UcExtend
{
    public class UCEventTool : UserControl
    {
        /// <summary>
        /// Registered under the name ToolPlacement, which XAML bindings use, with Top as the
        /// default.
        /// </summary>
        public static readonly DependencyProperty TdToolPlacementProperty =
            DependencyProperty.Register("ToolPlacement", typeof(ToolDock), typeof(UCEventTool), new PropertyMetadata(ToolDock.Top));

        /// <summary>
        /// 数据选择窗口位置
        /// </summary>
        public ToolDock ToolPlacement
        {
            get { return (ToolDock)GetValue(TdToolPlacementProperty); }
            set { SetValue(TdToolPlacementProperty, value); }
        }

        public static readonly RoutedEvent DataClickEvent = EventManager.RegisterRoutedEvent("DataClickHandler", RoutingStrategy.Bubble, typeof(EventHandler<CustomControls.MTControl.DataEventArgs>), typeof(UCEventTool));
        public event RoutedEventHandler DataClickHandler
        {
            add { this.AddHandler(DataClickEvent, value); }
            remove { this.RemoveHandler(DataClickEvent, value); }
        }
    }
    public class BgConverter : IMultiValueConverter
    {
        /// <summary>
        /// values[0] is the latest price, parsed from its text, and values[1] is a PriceUnit. A
        /// "sale" parameter selects the sell palette, and any other parameter selects the buy
        /// palette. Example with latest 10.5: a sell level at 10.4 gets sale1, 10.5 or 10.6 gets
        /// sale2; a buy level at 10.6 gets buy1, 10.5 or lower gets buy2. A missing PriceUnit gets
        /// the first shade of its palette.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // New brushes are created on each call, so the returned brushes are never shared
            // between bindings.
            SolidColorBrush sale1 = new SolidColorBrush(Color.FromRgb(30, 127, 77));
            SolidColorBrush sale2 = new SolidColorBrush(Color.FromRgb(68, 205, 135));
            SolidColorBrush buy1 = new SolidColorBrush(Color.FromRgb(163, 27, 46));
            SolidColorBrush buy2 = new SolidColorBrush(Color.FromRgb(255, 85, 108));
            if (values == null || parameter == null)
            {
                return new SolidColorBrush(Colors.Transparent);
            }
            try
            {
                // Any length other than two, an unparseable or null first value, or an exception
                // (for example, casting NaN or a huge double to decimal) gives a transparent
                // brush.
                if (values != null && values.Length == 2)
                {
                    double latest = 0;
                    if (!double.TryParse(values[0].ToString(), out latest))
                    {
                        return new SolidColorBrush(Colors.Transparent);
                    }
                    PriceUnit unit = values[1] as PriceUnit;
                    if (parameter.ToString() == "sale")
                    {
                        if (unit == null)
                        {
                            return sale1;
                        }
                        if (unit.Price < (decimal)latest)
                        {
                            return sale1;
                        }
                        return sale2;
                    }
                    else
                    {
                        if (unit == null)
                        {
                            return buy1;
                        }
                        if (unit.Price > (decimal)latest)
                        {
                            return buy1;
                        }
                        return buy2;
                    }
                }
            }
            catch
            {
            }
            return new SolidColorBrush(Colors.Transparent);
        }

        /// <summary>
        /// The converter is one-way.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    public class RspHoldEventArgs : RoutedEventArgs
    {
        public RspHoldEventArgs(RoutedEvent routedEvent, object source)
            : base(routedEvent, source)
        {
        }

        public OptionPositionInfo HoldInfo
        {
            get;
            set;
        }
    }

    public class RspOrderEventArgs : RoutedEventArgs
    {
        public RspOrderEventArgs(RoutedEvent routedEvent, object source)
            : base(routedEvent, source)
        {
        }

        public RspQryOrder OrderInfo
        {
            get;
            set;
        }
    }

    public class RspBusinessEventArgs : RoutedEventArgs
    {
        public RspBusinessEventArgs(RoutedEvent routedEvent, object source)
            : base(routedEvent, source)
        {
        }

        public RspQryBusiness BusinessInfo
        {
            get;
            set;
        }
    }

    internal class CodeSuggestionProvider : CustomControls.MTControl.ISuggestionProvider
    {
        public ObservableCollection<RspQryHQSnapshot> AllCode { get; private set; }
        public CodeSuggestionProvider()
        {
            // Sorted once with CodeComparer, so the suggestions keep that order. Later changes to
            // the market list are not seen.
            List<RspQryHQSnapshot> list = PublicDataService.GetInstance().GetAllMarketCode().ToList();
            list.Sort(new Prironor.Common.Comparer.CodeComparer());
            AllCode = new ObservableCollection<RspQryHQSnapshot>(list);
        }

        private enum MatchMethod
        {
            Normal = 0,

            Head = 1
        }

        /// <summary>
        /// A filter that can't compile as a regex (such as "(") is treated like a blank one and
        /// returns the first 10 codes. Otherwise up to 15 codes starting with the filter are
        /// returned. When there are none, up to 15 codes containing it anywhere are returned
        /// instead. The filter goes in unescaped, so "." matches any character.
        /// </summary>
        public IEnumerable GetSuggestions(string filter)
        {
            bool isRightRegx = true;
            try
            {
                Regex regex = new Regex(string.Format("^{0}.*", filter), RegexOptions.IgnoreCase);
            }
            catch
            {
                isRightRegx = false;
            }
            if (string.IsNullOrWhiteSpace(filter) || !isRightRegx)
            {
                return AllCode.Take(10).ToList();
            }
            List<RspQryHQSnapshot> hitList = AllCode.Where(x =>
            {
                return Contains(x.Code, filter, MatchMethod.Head);
            }).Take(15).ToList();
            if (hitList.Count == 0)
            {
                hitList = AllCode.Where(x =>
                {
                    return Contains(x.Code, filter, MatchMethod.Normal);
                }).Take(15).ToList();
            }
            return hitList;
        }

        /// <summary>
        /// Head mode compiles a new case-insensitive regex on every call. Normal mode does a
        /// culture-aware, case-insensitive substring search. A null on either side yields false.
        /// </summary>
        private bool Contains(string source, string value, MatchMethod match = MatchMethod.Normal)
        {
            if (source == null || value == null)
                return false;
            if (match == MatchMethod.Head)
            {
                Regex regex = new Regex(string.Format("^{0}.*", value), RegexOptions.IgnoreCase);
                return regex.IsMatch(source);
            }
            return source.IndexOf(value, StringComparison.CurrentCultureIgnoreCase) > -1;
        }
    }
}
