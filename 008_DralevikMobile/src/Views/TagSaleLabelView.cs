/*
 * Draws a pill-shaped badge with a left-to-right two-colour gradient and white label text centered
 * on it, using a SkiaSharp canvas. The tag type sets the text (its description), the pill's width
 * factor and the gradient colours, and the label position sets where the pill sits horizontally.
 * Changing either bindable property invalidates the surface. Each paint measures the text, sizes
 * and draws the pill, then sets WidthRequest and HeightRequest to the pill's size so the layout
 * follows the drawn badge.
 */
using System.Diagnostics.CodeAnalysis;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;

namespace Dralevik.Mobile.Views
{
    [ExcludeFromCodeCoverage]
    public class TagSaleLabelView : SKCanvasView
    {
        public static readonly BindableProperty TagTypeProperty =
            BindableExtensions.Create<TagLabelType, TagSaleLabelView>(nameof(TagType));

        public static readonly BindableProperty LabelPositionProperty =
            BindableExtensions.Create<LayoutOptions, TagSaleLabelView>(nameof(LabelPosition),
                LayoutOptions.StartAndExpand);

        /// <summary>
        /// Static, so the font is loaded on the first paint of any instance and then shared by all
        /// of them.
        /// </summary>
        private static SKTypeface _characterTypeface;

        private const string FontName = "Inter-SemiBold.ttf";
        private const string ON_SALE_START_COLOR = "#4bf4c1";
        private const string ON_SALE_END_COLOR = "#25bae5";
        private const string BACK_IN_STOCK_START_COLOR = "#6cb7fd";
        private const string BACK_IN_STOCK_END_COLOR = "#162eff";
        private const string COUPON_START_COLOR = "#fdc66c";
        private const string COUPON_END_COLOR = "#ff7c00";
        private const string SOLD_OUT_END_COLOR = "#f44d4b";
        private const string SOLD_OUT_START_COLOR = "#fd6cc2";
        private const string LOW_IN_STOCK_START_COLOR = "#9a45ff";
        private const string LOW_IN_STOCK_END_COLOR = "#df30d8";
        private const int HEIGHT = 22;

        public TagSaleLabelView()
        {
            VerticalOptions = LayoutOptions.End;
            HorizontalOptions = LayoutOptions.End;
        }

        public TagLabelType TagType
        {
            get => (TagLabelType)GetValue(TagTypeProperty);
            set => SetValue(TagTypeProperty, value);
        }

        public LayoutOptions LabelPosition
        {
            get => (LayoutOptions)GetValue(LabelPositionProperty);
            set => SetValue(LabelPositionProperty, value);
        }

        protected override void OnPaintSurface(SKPaintSurfaceEventArgs e)
        {
            var canvas = e.Surface.Canvas;
            canvas.Clear();

            // Pixels per layout unit, so all later drawing uses layout units. For example, a
            // surface 300 pixels wide on a view 100 units wide gives a scale of 3.
            var scale = (float)(e.Info.Width / Width);
            canvas.Scale(scale);

            if (_characterTypeface == null)
            {
                _characterTypeface = FontName.ToCharacterTypeFace();
            }

            var paint = new SKPaint {
                Color = SKColors.White,
                IsAntialias = true,
                Typeface = _characterTypeface,
                TextSize = DeviceExtensions.OnPlatform(9, 10)
            };

            var textWidth = paint.MeasureText(TagType.GetDescription());
            // The multiplier adds horizontal padding around the text. For example, text 40 wide
            // with OnSale (1.5) gives a pill 60 wide, leaving 10 on each side.
            var size = new SKSize(textWidth * ExpandCoefficient, HEIGHT);

            // Any position other than Center, including End, keeps the pill at the left edge.
            var x = 0f;

            using (var wavingPaint = new SKPaint { IsAntialias = true }) {
                if (LayoutOptions.Center.Equals(LabelPosition)) {
                    // For example, Width 100 and a pill 60 wide give x = 20.
                    x = (float)(Width - size.Width) / 2;
                }

                // A corner radius of half the height makes fully round ends.
                var wavingRoundRectangle = new SKRoundRect(SKRect.Create(new SKPoint(x, 0), size),
                    size.Height / 2, size.Height / 2);
                // The gradient runs along the top edge from left to right, so the first colour is
                // on the left and the second is on the right.
                wavingPaint.Shader = SKShader.CreateLinearGradient(
                    new SKPoint(wavingRoundRectangle.Rect.Left, wavingRoundRectangle.Rect.Top),
                    new SKPoint(wavingRoundRectangle.Rect.Right, wavingRoundRectangle.Rect.Top),
                    GradientColors, new[] { 0f, 1f }, SKShaderTileMode.Clamp);
                canvas.DrawRoundRect(wavingRoundRectangle, wavingPaint);
                // The pill's width becomes the view's requested width, so the view shrinks or
                // grows to fit the badge.
                WidthRequest = wavingRoundRectangle.Width;
            }

            HeightRequest = size.Height;
            // Horizontally, the text is centered inside the pill (x + 10 in the example above).
            // The baseline (22 + TextSize/2)/2, which is 13.5 for a TextSize of 10, places the
            // text roughly in the vertical middle.
            canvas.DrawText(TagType.GetDescription(), x + ((size.Width - textWidth) / 2), (size.Height + (paint.TextSize / 2)) / 2, paint);
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            // Only these two properties trigger a redraw; other property changes do not repaint
            // the badge.
            if (propertyName == TagTypeProperty.PropertyName ||
                propertyName == LabelPositionProperty.PropertyName) {
                InvalidateSurface();
            }
        }

        /// <summary>
        /// Width multiplier applied to the measured text width; types not listed here use 1.35.
        /// </summary>
        private float ExpandCoefficient =>
            TagType switch {
                TagLabelType.BackInStock => 1.35f,
                TagLabelType.Coupon => 1.25f,
                TagLabelType.Deal => 1.7f,
                TagLabelType.LowInStock => 1.35f,
                TagLabelType.OnSale => 1.5f,
                TagLabelType.SoldOut => 1.5f,
                TagLabelType.OutOfStock => 1.35f,
                _ => 1.35f
            };
        
        /// <summary>
        /// Deal shares the coupon colours and OutOfStock shares the sold-out colours. Types not
        /// listed here get a flat WhiteSmoke fill, because both gradient stops are the same colour.
        /// </summary>
        private SKColor[] GradientColors =>
            TagType switch {
                TagLabelType.BackInStock => new[] { Color.FromHex(BACK_IN_STOCK_START_COLOR).ToSKColor(), Color.FromHex(BACK_IN_STOCK_END_COLOR).ToSKColor() },
                TagLabelType.Coupon => new[] { Color.FromHex(COUPON_START_COLOR).ToSKColor(), Color.FromHex(COUPON_END_COLOR).ToSKColor() },
                TagLabelType.Deal => new[] { Color.FromHex(COUPON_START_COLOR).ToSKColor(), Color.FromHex(COUPON_END_COLOR).ToSKColor() },
                TagLabelType.LowInStock => new[] { Color.FromHex(LOW_IN_STOCK_START_COLOR).ToSKColor(), Color.FromHex(LOW_IN_STOCK_END_COLOR).ToSKColor() },
                TagLabelType.OnSale => new[] { Color.FromHex(ON_SALE_START_COLOR).ToSKColor(), Color.FromHex(ON_SALE_END_COLOR).ToSKColor() },
                TagLabelType.SoldOut => new[] { Color.FromHex(SOLD_OUT_START_COLOR).ToSKColor(), Color.FromHex(SOLD_OUT_END_COLOR).ToSKColor() },
                TagLabelType.OutOfStock => new[] { Color.FromHex(SOLD_OUT_START_COLOR).ToSKColor(), Color.FromHex(SOLD_OUT_END_COLOR).ToSKColor() },
                _ => new[] { Color.WhiteSmoke.ToSKColor(), Color.WhiteSmoke.ToSKColor() }
            };
    }
}
