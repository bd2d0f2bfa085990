/*
 * Draws a pie, or a ring when HoleSize is above zero, on a Canvas from the items bound as
 * DataContext. Every slice Path is rebuilt whenever the data context changes, a slice is clicked
 * or the selection is cleared. Values reads each item's plotted property by reflection, Draw turns
 * those values into proportional sweeps, and Sector builds each slice's outline, pushing the
 * selected one outward.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace SELLAFEN.MultipleCombRiskManager
{
    /// <summary>
    /// Hands out one brush per chart: Index picks the colour from the list InitBrush fills.
    /// </summary>
    public class IndexedColourSelector
    {
        public List<Brush> Brushes { get; private set; } = new List<Brush>();

        public int Index { get; set; }

        public void InitBrush()
        {
            Brushes = new List<Brush> { System.Windows.Media.Brushes.SteelBlue, System.Windows.Media.Brushes.IndianRed, System.Windows.Media.Brushes.SeaGreen, System.Windows.Media.Brushes.Goldenrod, System.Windows.Media.Brushes.MediumPurple, System.Windows.Media.Brushes.Teal };
        }

        public Brush SelectBrush()
        {
            // Index wraps modulo the list size: Index 7 with six brushes picks IndianRed, and an
            // empty list, as before InitBrush runs, gives gray.
            return Brushes.Count == 0 ? System.Windows.Media.Brushes.Gray : Brushes[Index % Brushes.Count];
        }
    }

    /// <summary>
    /// A pie sector chart over the items in DataContext: each item gets a slice of AngleSpan degrees (from
    /// StartAngle) in proportion to the absolute value of its PlottedProperty (equal slices when the items
    /// have no such property). A click selects a slice (CurrentIndex); ConcelClick clears the selection.
    /// </summary>
    public class PieChart : Canvas
    {
        public IndexedColourSelector ColorSelector { get; set; }

        public string PlottedProperty { get; set; }

        public double StartAngle { get; set; }

        public double AngleSpan { get; set; } = 360;

        public double HoleSize { get; set; }

        public int CurrentIndex { get; set; } = -1;

        public PieChart()
        {
            DataContextChanged += (s, e) => Draw();
            MouseLeftButtonUp += OnSliceClick;
        }

        public void OnApplyTemplate()
        {
            Draw();
        }

        public void ConcelClick()
        {
            CurrentIndex = -1;
            Draw();
        }

        private List<double> Values()
        {
            // A null or non-enumerable DataContext yields no items, so Draw only clears the
            // canvas.
            var items = (DataContext as IEnumerable)?.Cast<object>().ToList() ?? new List<object>();
            return items.Select(item =>
            {
                var property = PlottedProperty == null ? null : item.GetType().GetProperty(PlottedProperty);
                var value = property?.GetValue(item);
                return value == null ? 1.0 : Math.Abs(Convert.ToDouble(value));
            }).ToList();
        }

        private void Draw()
        {
            Children.Clear();
            var values = Values();
            double total = values.Sum();
            // A zero total would divide by zero in the sweep, so all-zero data draws nothing.
            if (values.Count == 0 || total <= 0)
                return;
            // An unset Width falls back to 200, and Height is forced to match so the chart stays
            // circular.
            double radius = (double.IsNaN(Width) ? 200 : Width) / 2;
            Height = radius * 2;
            double angle = StartAngle;
            Brush brush = ColorSelector?.SelectBrush() ?? Brushes.Gray;
            for (int i = 0; i < values.Count; i++)
            {
                // Values 1, 1 and 2 with AngleSpan 360 give sweeps of 90, 90 and 180 degrees, laid
                // end to end from StartAngle.
                double sweep = AngleSpan * values[i] / total;
                // Every slice shares one brush, so opacity tells slices apart: with four slices it
                // is 0.55, 0.7, 0.85 and 1.0. Tag holds the index that OnSliceClick reads back.
                Children.Add(new Path
                {
                    Data = Sector(radius, angle, sweep, i == CurrentIndex ? radius * 0.08 : 0),
                    Fill = brush,
                    Opacity = 0.4 + 0.6 * (i + 1) / values.Count,
                    Stroke = Brushes.White,
                    Tag = i
                });
                angle += sweep;
            }
        }

        private Geometry Sector(double radius, double start, double sweep, double pull)
        {
            Point centre = new Point(radius, radius);
            // The pull runs along the slice's bisector, so the selected slice moves straight out
            // from the centre.
            double mid = (start + sweep / 2) * Math.PI / 180;
            centre.Offset(pull * Math.Cos(mid), pull * Math.Sin(mid));
            Point At(double degrees, double r) => new Point(centre.X + r * Math.Cos(degrees * Math.PI / 180), centre.Y + r * Math.Sin(degrees * Math.PI / 180));
            // With a HoleSize of 0, the inner points fall on the centre and the slice is a plain
            // wedge.
            double inner = radius * HoleSize;
            var figure = new PathFigure { StartPoint = At(start, inner), IsClosed = true };
            figure.Segments.Add(new LineSegment(At(start, radius), true));
            // The large-arc flag is needed for sweeps above 180 degrees, or WPF draws the shorter
            // arc between the same endpoints.
            figure.Segments.Add(new ArcSegment(At(start + sweep, radius), new Size(radius, radius), 0, sweep > 180, SweepDirection.Clockwise, true));
            figure.Segments.Add(new LineSegment(At(start + sweep, inner), true));
            var geometry = new PathGeometry();
            geometry.Figures.Add(figure);
            return geometry;
        }

        private void OnSliceClick(object sender, MouseButtonEventArgs e)
        {
            // Only a click that lands on a slice Path changes the selection; a click on bare
            // canvas leaves it as it is.
            if (e.OriginalSource is Path path && path.Tag is int index)
            {
                CurrentIndex = index;
                Draw();
            }
        }
    }
}
