/*
 * Draws a circular progress ring with SkiaSharp and animates it whenever the bindable Progress
 * value changes. A change runs AnimationLoop, which moves the shared _progress field along a sine
 * curve about 30 times a second and asks for a redraw each time. OnPaintSurface then paints a
 * light background circle and a gradient arc whose sweep is 360 degrees times _progress, so 1
 * fills the ring. Each new animation replaces _stopwatch, and any older loop returns at its next
 * check.
 */
using Dralevik.Mobile.Extensions;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Dralevik.Mobile.Controls.ProgressControl
{
    public class CircleProgressBar : SKCanvasView
    {
        /// <summary>
        /// Also used to inset the circle and the arc, so the whole stroke stays inside the w-by-w
        /// square.
        /// </summary>
        private readonly float StrokeWidth = DeviceExtensions.OnPlatform(14, 18);
        public double _progress;
        private readonly string StartLineColor = "#00DDEB";
        private readonly string EndLineColor = "#0027DA";
        private readonly string ShadowColor = "#3028C1B4";
        private readonly string BackgroundCircleColor = "#F3F4F7";
        private Stopwatch _stopwatch;


        private const float SweepAngle = 360;

        public static readonly BindableProperty ProgressProperty =
           BindableExtensions.Create<double, CircleProgressBar>(nameof(Progress), null, BindingMode.OneWay,
                                     ProgressPropertyChanged);


        public CircleProgressBar()
        {
            // Skia arcs start at 0 degrees, pointing right, so turning the view by -90 makes the
            // ring fill from the top.
            Rotation = -90;
            BackgroundColor = Color.Transparent;
        }

        public double Progress
        {
            get { return (double)GetValue(ProgressProperty); }
            set { SetValue(ProgressProperty, value); }
        }

        private static async void ProgressPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var view = bindable as CircleProgressBar;
            if (view != null)
            {
                await view.AnimationLoop();
            }
        }

        private async Task AnimationLoop()
        {
            var targetValue = Progress;

            // Replacing the field is the signal an older loop sees at the check after its delay,
            // which makes it return.
            _stopwatch?.Stop();
            var stopwatch = new Stopwatch();
            _stopwatch = stopwatch;
            // Each change animates up from an empty ring, not from the previous value.
            _progress = 0;
            var cycleTime = GetCycleTimeBasedOnValue(targetValue);
            double previousTickerValue = 0;
            stopwatch.Start();

            if (targetValue > 0)
            {
                while (_progress <= targetValue)
                {
                    var secondsSinceStart = stopwatch.Elapsed.TotalSeconds;
                    // Fraction of the current cycle, from 0 to 1; for a target of 0.3 the cycle is
                    // 2.25 s, so at 0.9 s this is 0.4, the sine gives about 0.588, and _progress
                    // is clamped to 0.3.
                    var elapsedCycleTime = (secondsSinceStart % cycleTime) / cycleTime;
                    var currentTickerValue = EaseInOutQuint(elapsedCycleTime);
                    // Because _progress is clamped to the target, the while condition stays true;
                    // the loop ends here when the modulo wraps and the value drops, after about
                    // one cycle.
                    if (previousTickerValue > currentTickerValue)
                        break;
                    previousTickerValue = currentTickerValue;
                    _progress = currentTickerValue > targetValue ? targetValue : currentTickerValue;
                    InvalidateSurface();
                    await Task.Delay(TimeSpan.FromSeconds(0.03333333333333333));
                    if (_stopwatch != stopwatch)
                        return;
                }
            }
            else
            {
                // Zero and negative targets are drawn as an empty ring.
                targetValue = 0;
            }

            _progress = targetValue;
            InvalidateSurface();
            _stopwatch.Stop();
        }

        /// <summary>
        /// The sine covers 0 to 1 over one cycle, so a shorter cycle makes the arc climb faster;
        /// for example, 0.55 gives 1.8 s and 0.9 gives 1 s.
        /// </summary>
        private double GetCycleTimeBasedOnValue(double progress)
        {
            if(progress < 0.2)
            {
                return 4;
            } else if(0.2 <= progress && progress < 0.5)
            {
                return 2.25;
            } else if (0.5 <= progress && progress < 0.6)
            {
                return 1.8;
            }
            else if (0.6 <= progress && progress < 0.8)
            {
                return 1.5;
            }
            return 1;

        }

        /// <summary>
        /// Rises from 0 at x = 0 to 1 at x = 1, quickly at first and flattening near the end.
        /// </summary>
        private double EaseInOutQuint(double x)
        {
            // sin(x * PI / 2)
            return Math.Sin(x * Math.PI / 2);
        }

        protected override void OnPaintSurface(SKPaintSurfaceEventArgs args)
        {
            var info = args.Info;
            var surface = args.Surface;
            var canvas = surface.Canvas;
            var w = Math.Min(info.Width, info.Height);
            var h = Math.Max(info.Width, info.Height);

            // Shifts the drawing along x by half the difference between the two sides.
            canvas.Translate((h - w) / 2, 0);
            canvas.Clear();
            canvas.Save();
            canvas.RotateDegrees(0, w / 2, w / 2);

            DrawProgressCircle(info, canvas);

            canvas.Restore();
        }

        private void DrawProgressCircle(SKImageInfo info, SKCanvas canvas)
        {
            // For example, _progress of 0.25 gives a 90-degree arc.
            var angle = (float)(SweepAngle * _progress);
            var w = Math.Min(info.Width, info.Height);
            // The gradient starts and ends on the same colour, so its two ends match where 0 and
            // 360 degrees meet.
            var shader = SKShader.CreateSweepGradient(new SKPoint(w / 2, w / 2), new SKColor[] { Color.FromHex(EndLineColor).ToSKColor(), Color.FromHex(StartLineColor).ToSKColor(), Color.FromHex(EndLineColor).ToSKColor() }, null);
            var shadowColor = Color.FromHex(ShadowColor).ToSKColor();
            // No offset and a blur of 20 on both axes give an even glow around the arc.
            var imageFilter = SKImageFilter.CreateDropShadow(0, 0, 20, 20, shadowColor);
            var paint = new SKPaint
            {
                Style = SKPaintStyle.Stroke,
                Color = Color.FromHex(BackgroundCircleColor).ToSKColor(),
                StrokeWidth = StrokeWidth,
                IsStroke = true,
                IsAntialias = true
            };

            // A radius of (w - StrokeWidth) / 2 puts the outer edge of the stroke on the edge of
            // the square.
            canvas.DrawCircle(w / 2, w / 2, (w - StrokeWidth) / 2, paint);

            var foregroundcircle = new SKPaint
            {
                Shader = shader,
                StrokeWidth = StrokeWidth,
                IsStroke = true,
                IsAntialias = true,
                StrokeCap = SKStrokeCap.Round,
                ImageFilter = imageFilter
            };

            DrawCircle(info, canvas, foregroundcircle, angle);
        }

        private void DrawCircle(SKImageInfo info, SKCanvas canvas, SKPaint paint, float angle)
        {
            var w = Math.Min(info.Width, info.Height);

            using (var path = new SKPath())
            {
                // This rectangle is inset by half the stroke, so the arc runs along the background
                // circle.
                var rect = new SKRect(StrokeWidth / 2, StrokeWidth / 2, w - StrokeWidth / 2, w - StrokeWidth / 2);

                path.AddArc(rect, 0, angle);

                canvas.DrawPath(path, paint);
            }

        }
    }
}
