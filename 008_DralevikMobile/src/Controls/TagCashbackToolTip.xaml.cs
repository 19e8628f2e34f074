/*
 * A Grid-based tooltip that paints its own speech-bubble background on a SkiaSharp canvas: a
 * rounded body with a small arrow on the right edge, filled with the bindable Color. Setting Color
 * invalidates the ToolTipView surface, and the resulting paint pass redraws the bubble with the
 * new value.
 */
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TagCashbackToolTip : Grid
    {
        /// <summary>
        /// Defaults to white; every change goes through OnPropertyChanged so the surface repaints.
        /// </summary>
        public static readonly BindableProperty ColorProperty =
          BindableProperty.Create(
              "Color",
              typeof(Color),
              typeof(TagCashbackToolTip),
              Color.White,
              propertyChanged: OnPropertyChanged);

        public Color Color
        {
            get { return (Color)GetValue(ColorProperty); }
            set { SetValue(ColorProperty, value); }
        }

        public TagCashbackToolTip()
        {
            InitializeComponent();
        }

        private static void OnPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is TagCashbackToolTip tTipView)
            {
                tTipView.UpdateTooltipColor();
            }
        }

        private void UpdateTooltipColor()
        {
            ToolTipView.InvalidateSurface();
        }

        private void OnCanvasViewPaintArrowedSurface(object sender, SKPaintSurfaceEventArgs args)
        {
            SKImageInfo info = args.Info;
            SKSurface surface = args.Surface;
            SKCanvas canvas = surface.Canvas;
            SKPath path = new SKPath();
            canvas.Clear();

            SKColor skcolor;

            // The Forms Color is converted through its hex string, because SKPaint takes an
            // SKColor.
            SKColor.TryParse(Color.ToHex(), out skcolor);

            SKPaint solidPaint = new SKPaint
            {
                Style = SKPaintStyle.Fill,
                Color = skcolor,
                BlendMode = SKBlendMode.SrcOver,
                IsAntialias = true
            };

            // The body is 5 pixels narrower than the surface, which leaves a strip on the right
            // for the arrow.
            SKRect rect = SKRect.Create(new SKPoint(0, 0), new SKSize(info.Width - 5, info.Height));

            // The arrow's base lies on the body's right edge, and its tip sits 5 pixels further
            // right. On a 100x40 surface its points are (95,10), (100,15) and (95,20).
            path.MoveTo(info.Width - 5, info.Height / 4);
            path.LineTo(info.Width, info.Height / 4 + 5);
            path.LineTo(info.Width - 5, info.Height / 4 + 10);
            path.Close();
            // Both shapes use the same paint, so the arrow and the body read as one filled shape.
            canvas.DrawRoundRect(new SKRoundRect(rect, 20, 20), solidPaint);
            canvas.DrawPath(path, solidPaint);
        }
    }
}
