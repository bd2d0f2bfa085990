// Stand-in for OxyPlot.Wpf (the WPF host of OxyPlot): not served by the package registry here.
using System;
using System.Windows;
using System.Windows.Media;

namespace OxyPlot.Wpf
{
    /// <summary>
    /// Shows a PlotModel. The model is updated and drawn with a DrawingContext renderer whenever
    /// it is invalidated or the view is resized; the tracker is drawn on a layer above it. There
    /// is no built-in mouse handling (pan, zoom, tracker): the screens handle the mouse
    /// themselves.
    /// </summary>
    public class PlotView : FrameworkElement, IPlotView
    {
        public static readonly DependencyProperty ModelProperty =
            DependencyProperty.Register("Model", typeof(PlotModel), typeof(PlotView),
                new PropertyMetadata(null, OnModelChanged));

        private readonly DrawingVisual trackerLayer = new DrawingVisual();
        private readonly object pendingLock = new object();
        private bool updatePending;
        private bool updateDataPending;
        private TrackerHitResult tracker;

        public PlotView()
        {
            AddVisualChild(trackerLayer);
        }

        public PlotModel Model
        {
            get { return (PlotModel)GetValue(ModelProperty); }
            set { SetValue(ModelProperty, value); }
        }

        public PlotModel ActualModel
        {
            get { return Model; }
        }

        Model IView.ActualModel
        {
            get { return Model; }
        }

        public IController ActualController
        {
            get { return null; }
        }

        public OxyRect ClientArea
        {
            get { return new OxyRect(0, 0, ActualWidth, ActualHeight); }
        }

        private static void OnModelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var view = (PlotView)d;
            if (e.OldValue != null)
            {
                ((IPlotModel)e.OldValue).AttachPlotView(null);
            }
            if (e.NewValue != null)
            {
                ((IPlotModel)e.NewValue).AttachPlotView(view);
            }
            view.tracker = null;
            view.DrawTracker();
            view.InvalidatePlot(true);
        }

        /// <summary>
        /// Marks the model for an update (with its data when updateData is set) and redraws.
        /// May be called from any thread.
        /// </summary>
        public void InvalidatePlot(bool updateData = true)
        {
            lock (pendingLock)
            {
                updatePending = true;
                updateDataPending |= updateData;
            }
            if (Dispatcher.CheckAccess())
            {
                InvalidateVisual();
            }
            else
            {
                Dispatcher.BeginInvoke(new Action(InvalidateVisual));
            }
        }

        public void ShowTracker(TrackerHitResult trackerHitResult)
        {
            tracker = trackerHitResult;
            DrawTracker();
        }

        public void HideTracker()
        {
            tracker = null;
            DrawTracker();
        }

        public void SetClipboardText(string text)
        {
            Clipboard.SetText(text);
        }

        public void SetCursorType(CursorType cursorType)
        {
        }

        public void ShowZoomRectangle(OxyRect rectangle)
        {
        }

        public void HideZoomRectangle()
        {
        }

        protected override int VisualChildrenCount
        {
            get { return 1; }
        }

        protected override Visual GetVisualChild(int index)
        {
            return trackerLayer;
        }

        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);
            InvalidateVisual();
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            var rect = new Rect(0, 0, ActualWidth, ActualHeight);
            // A transparent fill makes the whole area hit-testable, so mouse events reach the view.
            drawingContext.DrawRectangle(Brushes.Transparent, null, rect);
            var model = Model;
            if (model == null || rect.Width <= 0 || rect.Height <= 0)
            {
                return;
            }
            bool update, updateData;
            lock (pendingLock)
            {
                update = updatePending;
                updateData = updateDataPending;
                updatePending = false;
                updateDataPending = false;
            }
            lock (model.SyncRoot)
            {
                if (update)
                {
                    ((IPlotModel)model).Update(updateData);
                }
                var rc = new DrawingContextRenderContext(drawingContext, VisualTreeHelper.GetDpi(this).PixelsPerDip);
                ((IPlotModel)model).Render(rc, new OxyRect(0, 0, rect.Width, rect.Height));
            }
            DrawTracker();
        }

        /// <summary>
        /// Draws a cross through the tracked point, limited to the plot area, with the hit's text
        /// beside it.
        /// </summary>
        private void DrawTracker()
        {
            using (DrawingContext dc = trackerLayer.RenderOpen())
            {
                var hit = tracker;
                var model = Model;
                if (hit == null || model == null)
                {
                    return;
                }
                OxyRect area = model.PlotArea;
                var pen = new Pen(Brushes.Gray, 1);
                pen.Freeze();
                dc.DrawLine(pen, new Point(hit.Position.X, area.Top), new Point(hit.Position.X, area.Bottom));
                dc.DrawLine(pen, new Point(area.Left, hit.Position.Y), new Point(area.Right, hit.Position.Y));
                if (!string.IsNullOrEmpty(hit.Text))
                {
                    var text = new FormattedText(hit.Text, System.Globalization.CultureInfo.CurrentCulture,
                        FlowDirection.LeftToRight, new Typeface("Segoe UI"), 12, Brushes.Black,
                        VisualTreeHelper.GetDpi(this).PixelsPerDip);
                    var box = new Rect(hit.Position.X + 8, hit.Position.Y + 8, text.Width + 8, text.Height + 6);
                    dc.DrawRectangle(Brushes.LightYellow, pen, box);
                    dc.DrawText(text, new Point(box.X + 4, box.Y + 3));
                }
            }
        }
    }
}
