/*
 * Hosts a Chart on a SkiaSharp canvas view. Setting Chart moves the Invalidated subscription from
 * the old chart to the new one and repaints. Each Invalidated event from the chart calls
 * InvalidateSurface, and each paint clears the surface and asks the chart to draw at the surface's
 * pixel size.
 */
using System;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;

namespace Dralevik.Mobile.Controls.Chart
{
    /// <summary>
    /// Canvas that paints its Chart and paints again whenever the chart asks for it.
    /// </summary>
    public class ChartView : SKCanvasView
    {
        public static readonly BindableProperty ChartProperty = BindableProperty.Create(nameof(Chart), typeof(Chart), typeof(ChartView), null, propertyChanged: OnChartChanged);

        public Chart Chart
        {
            get => (Chart)GetValue(ChartProperty);
            set => SetValue(ChartProperty, value);
        }

        public ChartView()
        {
            BackgroundColor = Color.Transparent;
            PaintSurface += OnPaintCanvas;
        }

        private static void OnChartChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var view = (ChartView)bindable;

            if (oldValue is Chart oldChart)
            {
                // Unsubscribing means a replaced chart can no longer trigger repaints of this
                // view.
                oldChart.Invalidated -= view.OnChartInvalidated;
            }

            if (newValue is Chart newChart)
            {
                newChart.Invalidated += view.OnChartInvalidated;
            }

            view.InvalidateSurface();
        }

        private void OnChartInvalidated(object sender, EventArgs e)
        {
            InvalidateSurface();
        }

        private void OnPaintCanvas(object sender, SKPaintSurfaceEventArgs e)
        {
            var canvas = e.Surface.Canvas;
            canvas.Clear();
            // Width and height are the surface's pixel size, not layout units. A null Chart leaves
            // the canvas cleared.
            Chart?.Draw(canvas, e.Info.Width, e.Info.Height);
        }
    }
}
