/*
 * Draws a linear gradient that fills the whole view using SkiaSharp. Each of the three bindable
 * properties (colors, optional stop positions, direction) triggers a repaint when changed, and the
 * paint handler rebuilds the shader from their current values.
 */
using System.Linq;

using SkiaSharp;
using SkiaSharp.Views.Forms;

using Xamarin.Forms;

namespace Dralevik.Mobile.Controls
{
    /// <summary>
    /// Gradient endpoints are computed in surface pixels from the paint event, so the gradient
    /// always spans the full drawn area whatever the screen density.
    /// </summary>
    public class GradientView : SKCanvasView
    {
        public static readonly BindableProperty ColorsProperty = BindableProperty.Create(
            propertyName: nameof(Colors),
            returnType: typeof(Color[]),
            declaringType: typeof(GradientView),
            defaultValue: new Color[] { Color.White, Color.Black },
            defaultBindingMode: BindingMode.OneWay,
            propertyChanged: OnPropertyChanged);

        public Color[] Colors
        {
            get => (Color[])GetValue(ColorsProperty);
            set => SetValue(ColorsProperty, value);
        }

        /// <summary>
        /// Has no default, so it is null unless set; Skia then spaces the colors evenly along the
        /// gradient line.
        /// </summary>
        public static readonly BindableProperty ColorsPositionsProperty = BindableProperty.Create(
            propertyName: nameof(ColorsPositions),
            returnType: typeof(float[]),
            declaringType: typeof(GradientView),
            propertyChanged: OnPropertyChanged);

        public float[] ColorsPositions
        {
            get => (float[])GetValue(ColorsPositionsProperty);
            set => SetValue(ColorsPositionsProperty, value);
        }

        public static readonly BindableProperty DirectionProperty = BindableProperty.Create(
            propertyName: nameof(Direction),
            returnType: typeof(GradientDirection),
            declaringType: typeof(GradientView),
            defaultValue: GradientDirection.VerticalStartToEnd,
            defaultBindingMode: BindingMode.OneWay,
            propertyChanged: OnPropertyChanged);

        public GradientDirection Direction
        {
            get => (GradientDirection)GetValue(DirectionProperty);
            set => SetValue(DirectionProperty, value);
        }

        /// <summary>
        /// Shared change callback for all three properties; invalidating the surface schedules a
        /// fresh OnPaintSurface call.
        /// </summary>
        private static void OnPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = bindable as GradientView;
            control?.InvalidateSurface();
        }

        protected override void OnPaintSurface(SKPaintSurfaceEventArgs e)
        {
            base.OnPaintSurface(e);

            var info = e.Info;
            var canvas = e.Surface.Canvas;

            // Clearing first keeps no earlier frame under the new paint.
            canvas.Clear();

            using (var paint = new SKPaint { IsAntialias = true })
            {
                var gradientColors = Colors.Select(c => c.ToSKColor()).ToArray();
                var points = GetGradientPoints(info);
                // Clamp mode extends the first and last colors past the endpoints.
                var shader = SKShader.CreateLinearGradient(
                    start: points.Start,
                    end: points.End,
                    colors: gradientColors,
                    colorPos: ColorsPositions,
                    mode: SKShaderTileMode.Clamp);
                paint.Shader = shader;

                // DrawPaint covers the entire canvas, so no rectangle is needed.
                canvas.DrawPaint(paint);
            }
        }

        /// <summary>
        /// Only one coordinate varies per direction, e.g. a 300-pixel-high surface in
        /// VerticalEndToStart runs from (0,300) up to (0,0).
        /// </summary>
        private (SKPoint Start, SKPoint End) GetGradientPoints(SKImageInfo info)
        {
            switch (Direction)
            {
                case GradientDirection.VerticalStartToEnd:
                    return (new SKPoint(0, 0), new SKPoint(0, info.Height));
                case GradientDirection.VerticalEndToStart:
                    return (new SKPoint(0, info.Height), new SKPoint(0, 0));
                case GradientDirection.HorizontalStartToEnd:
                    return (new SKPoint(0, 0), new SKPoint(info.Width, 0));
                case GradientDirection.HorizontalEndToStart:
                    return (new SKPoint(info.Width, 0), new SKPoint(0, 0));
            }
            
            // Any direction value not matched above falls back to top-to-bottom.
            return (new SKPoint(0, 0), new SKPoint(0, info.Height));
        }
    }
}
