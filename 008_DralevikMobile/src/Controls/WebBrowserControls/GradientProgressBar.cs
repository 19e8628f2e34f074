/*
 * Paints a thin progress bar on a Skia canvas. Each paint clears the surface, draws the full-width
 * rounded track, and then draws a gradient-filled rounded bar from the left over the share of the
 * width given by Percentage. Setting Percentage only invalidates the surface; the drawing happens
 * in the next OnPaintSurface.
 */
using System;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;

namespace Dralevik.Mobile.Controls.WebBrowserControls
{
    /// <summary>
    /// Page-loading bar of the in-app browser: a rounded track filled from the left with a
    /// gradient up to Percentage (0 to 1).
    /// </summary>
    public class GradientProgressBar : SKCanvasView
    {
        private static readonly SKColor TrackColor = SKColor.Parse("#E8F1FE");
        private static readonly SKColor StartColor = SKColor.Parse("#6FB0FF");
        private static readonly SKColor EndColor = SKColor.Parse("#2277F6");

        public static readonly BindableProperty PercentageProperty = BindableProperty.Create(nameof(Percentage), typeof(float), typeof(GradientProgressBar), 0f, propertyChanged: OnPercentageChanged);

        public float Percentage
        {
            get => (float)GetValue(PercentageProperty);
            set => SetValue(PercentageProperty, value);
        }

        public GradientProgressBar()
        {
            HeightRequest = 4;
        }

        private static void OnPercentageChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((GradientProgressBar)bindable).InvalidateSurface();
        }

        protected override void OnPaintSurface(SKPaintSurfaceEventArgs e)
        {
            base.OnPaintSurface(e);

            var canvas = e.Surface.Canvas;
            var width = e.Info.Width;
            var height = e.Info.Height;
            // Half the height as the corner radius gives the bar round ends. Sizes come from
            // e.Info, so they are in surface pixels rather than layout units.
            var radius = height / 2f;

            canvas.Clear();

            using (var trackPaint = new SKPaint { Color = TrackColor, IsAntialias = true })
            {
                canvas.DrawRoundRect(new SKRect(0, 0, width, height), radius, radius, trackPaint);
            }

            // Percentage is clamped to 0..1 before use. For example, a width of 300 with
            // Percentage 0.4 gives a 120-pixel fill, 1.5 gives 300, and -0.2 gives 0, which leaves
            // only the track.
            var fillWidth = width * Math.Max(0f, Math.Min(1f, Percentage));
            if (fillWidth <= 0)
            {
                return;
            }

            using (var fillPaint = new SKPaint { IsAntialias = true })
            {
                // The gradient ends at fillWidth rather than at the full width, so the whole
                // colour range always spans the filled part, however short it is.
                fillPaint.Shader = SKShader.CreateLinearGradient(
                    new SKPoint(0, 0),
                    new SKPoint(fillWidth, 0),
                    new[] { StartColor, EndColor },
                    null,
                    SKShaderTileMode.Clamp);
                canvas.DrawRoundRect(new SKRect(0, 0, fillWidth, height), radius, radius, fillPaint);
            }
        }
    }
}
