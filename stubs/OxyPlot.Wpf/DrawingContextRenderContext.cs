// Stand-in for OxyPlot.Wpf (the WPF host of OxyPlot): not served by the package registry here.
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Media;

namespace OxyPlot.Wpf
{
    /// <summary>
    /// Draws OxyPlot primitives on a WPF DrawingContext: lines, polygons, text and clipping.
    /// Rectangles and ellipses come to it as polygons through RenderContextBase; images are not
    /// drawn.
    /// </summary>
    internal sealed class DrawingContextRenderContext : RenderContextBase
    {
        private const string DefaultFont = "Segoe UI";
        private readonly DrawingContext dc;
        private readonly double pixelsPerDip;
        private int clips;

        public DrawingContextRenderContext(DrawingContext dc, double pixelsPerDip)
        {
            this.dc = dc;
            this.pixelsPerDip = pixelsPerDip;
            RendersToScreen = true;
        }

        /// <summary>
        /// The edgeRenderingMode argument is ignored here and in DrawPolygon, so every edge gets
        /// WPF's default antialiasing. OxyPlot's own WPF render contexts read this argument to
        /// decide whether edges are antialiased.
        /// </summary>
        public override void DrawLine(IList<ScreenPoint> points, OxyColor stroke, double thickness, EdgeRenderingMode edgeRenderingMode, double[] dashArray, OxyPlot.LineJoin lineJoin)
        {
            Pen pen = CreatePen(stroke, thickness, dashArray, lineJoin);
            if (pen == null || points.Count < 2)
            {
                return;
            }
            dc.DrawGeometry(null, pen, CreateGeometry(points, false));
        }

        public override void DrawPolygon(IList<ScreenPoint> points, OxyColor fill, OxyColor stroke, double thickness, EdgeRenderingMode edgeRenderingMode, double[] dashArray, OxyPlot.LineJoin lineJoin)
        {
            Brush brush = CreateBrush(fill);
            Pen pen = CreatePen(stroke, thickness, dashArray, lineJoin);
            if ((brush == null && pen == null) || points.Count < 2)
            {
                return;
            }
            dc.DrawGeometry(brush, pen, CreateGeometry(points, true));
        }

        public override void DrawText(ScreenPoint p, string text, OxyColor fill, string fontFamily, double fontSize, double fontWeight, double rotate, OxyPlot.HorizontalAlignment halign, OxyPlot.VerticalAlignment valign, OxySize? maxSize)
        {
            Brush brush = CreateBrush(fill);
            if (brush == null || string.IsNullOrEmpty(text))
            {
                return;
            }
            FormattedText formatted = Format(text, fontFamily, fontSize, fontWeight, brush);
            if (maxSize.HasValue)
            {
                formatted.MaxTextWidth = System.Math.Max(1, maxSize.Value.Width);
                formatted.MaxTextHeight = System.Math.Max(1, maxSize.Value.Height);
            }
            double dx = halign == OxyPlot.HorizontalAlignment.Center ? -formatted.Width / 2
                : halign == OxyPlot.HorizontalAlignment.Right ? -formatted.Width : 0;
            double dy = valign == OxyPlot.VerticalAlignment.Middle ? -formatted.Height / 2
                : valign == OxyPlot.VerticalAlignment.Bottom ? -formatted.Height : 0;
            dc.PushTransform(new TranslateTransform(p.X, p.Y));
            dc.PushTransform(new RotateTransform(rotate));
            dc.DrawText(formatted, new Point(dx, dy));
            dc.Pop();
            dc.Pop();
        }

        public override OxySize MeasureText(string text, string fontFamily, double fontSize, double fontWeight)
        {
            if (string.IsNullOrEmpty(text))
            {
                return OxySize.Empty;
            }
            FormattedText formatted = Format(text, fontFamily, fontSize, fontWeight, Brushes.Black);
            return new OxySize(formatted.Width, formatted.Height);
        }

        public override int ClipCount
        {
            get { return clips; }
        }

        public override void PushClip(OxyRect clippingRectangle)
        {
            dc.PushClip(new RectangleGeometry(new Rect(clippingRectangle.Left, clippingRectangle.Top, clippingRectangle.Width, clippingRectangle.Height)));
            clips++;
        }

        public override void PopClip()
        {
            if (clips > 0)
            {
                dc.Pop();
                clips--;
            }
        }

        private FormattedText Format(string text, string fontFamily, double fontSize, double fontWeight, Brush brush)
        {
            var weight = fontWeight >= 1 && fontWeight <= 999 ? FontWeight.FromOpenTypeWeight((int)fontWeight) : System.Windows.FontWeights.Normal;
            var typeface = new Typeface(new FontFamily(fontFamily ?? DefaultFont), FontStyles.Normal, weight, FontStretches.Normal);
            return new FormattedText(text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight, typeface,
                fontSize > 0 ? fontSize : 12, brush, pixelsPerDip);
        }

        private static StreamGeometry CreateGeometry(IList<ScreenPoint> points, bool closed)
        {
            var geometry = new StreamGeometry();
            using (StreamGeometryContext ctx = geometry.Open())
            {
                ctx.BeginFigure(new Point(points[0].X, points[0].Y), closed, closed);
                for (int i = 1; i < points.Count; i++)
                {
                    ctx.LineTo(new Point(points[i].X, points[i].Y), true, false);
                }
            }
            geometry.Freeze();
            return geometry;
        }

        private static Brush CreateBrush(OxyColor color)
        {
            if (!color.IsVisible())
            {
                return null;
            }
            var brush = new SolidColorBrush(Color.FromArgb(color.A, color.R, color.G, color.B));
            brush.Freeze();
            return brush;
        }

        private static Pen CreatePen(OxyColor stroke, double thickness, double[] dashArray, OxyPlot.LineJoin lineJoin)
        {
            Brush brush = CreateBrush(stroke);
            if (brush == null || thickness <= 0)
            {
                return null;
            }
            var pen = new Pen(brush, thickness);
            if (dashArray != null && dashArray.Length > 0)
            {
                // WPF dashes are in multiples of the pen thickness; OxyPlot's are in device units.
                var dashes = new double[dashArray.Length];
                for (int i = 0; i < dashArray.Length; i++)
                {
                    dashes[i] = dashArray[i] / thickness;
                }
                pen.DashStyle = new DashStyle(dashes, 0);
            }
            pen.LineJoin = lineJoin == OxyPlot.LineJoin.Round ? PenLineJoin.Round
                : lineJoin == OxyPlot.LineJoin.Bevel ? PenLineJoin.Bevel : PenLineJoin.Miter;
            pen.Freeze();
            return pen;
        }
    }
}
