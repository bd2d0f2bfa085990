/*
 * Holds grid row heights, column widths and a first-open flag that starts true, in static fields
 * shared by every caller.
 */
using System.Windows;

namespace StrategicPortfolioTrading
{
    public class TradingViewSplitterParas
    {
        public static GridLength TradingViewTopRowHeight;

        public static GridLength TradingMiddleRowHeight;

        public static GridLength TradingBottomRowHeight;

        public static GridLength LiveChartLeftColumnWidth;

        public static GridLength StrategyRightColumnWidth;

        public static bool isFirstOpen = true;
    }
}
