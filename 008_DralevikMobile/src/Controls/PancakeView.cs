/*
 * Holds the appearance settings of a rounded, bordered and shadowed container as bindable
 * properties, and adds a fade-in helper. The class itself draws nothing: apart from FadeIn, which
 * animates Opacity, no shown code reads these values. Each property is a plain wrapper over its
 * BindableProperty, so values can be set in XAML, bound or styled.
 */
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Dralevik.Mobile.Controls
{
    /// <summary>
    /// Content container with rounded corners, a border and a shadow; the platform renderers draw
    /// it from these properties.
    /// </summary>
    public class PancakeView : ContentView
    {
        /// <summary>
        /// Length of the fade in milliseconds, the unit FadeTo expects.
        /// </summary>
        private const uint FADE_IN_DURATION = 250;

        /// <summary>
        /// The default CornerRadius is zero on every corner, so corners are square until set.
        /// </summary>
        public static readonly BindableProperty CornerRadiusProperty = BindableProperty.Create(nameof(CornerRadius), typeof(CornerRadius), typeof(PancakeView), default(CornerRadius));

        public static readonly BindableProperty HasShadowProperty = BindableProperty.Create(nameof(HasShadow), typeof(bool), typeof(PancakeView), false);

        public static readonly BindableProperty ElevationProperty = BindableProperty.Create(nameof(Elevation), typeof(int), typeof(PancakeView), 0);

        /// <summary>
        /// Color.Default marks that no color was chosen; it is not an actual color.
        /// </summary>
        public static readonly BindableProperty BorderColorProperty = BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(PancakeView), Color.Default);

        /// <summary>
        /// Each default literal matches its declared type, 0f for float here and 0d for
        /// OffsetAngle. BindableProperty.Create rejects a default of another type, so a plain 0
        /// would throw when the type is initialized.
        /// </summary>
        public static readonly BindableProperty BorderThicknessProperty = BindableProperty.Create(nameof(BorderThickness), typeof(float), typeof(PancakeView), 0f);

        public static readonly BindableProperty BorderDrawingStyleProperty = BindableProperty.Create(nameof(BorderDrawingStyle), typeof(BorderDrawingStyle), typeof(PancakeView), BorderDrawingStyle.Inside);

        /// <summary>
        /// Black by default, while HasShadow stays false and ShadowOpacity stays 0 until set.
        /// </summary>
        public static readonly BindableProperty ShadowColorProperty = BindableProperty.Create(nameof(ShadowColor), typeof(Color), typeof(PancakeView), Color.Black);

        public static readonly BindableProperty ShadowCornerRadiusProperty = BindableProperty.Create(nameof(ShadowCornerRadius), typeof(CornerRadius), typeof(PancakeView), default(CornerRadius));

        public static readonly BindableProperty ShadowOpacityProperty = BindableProperty.Create(nameof(ShadowOpacity), typeof(float), typeof(PancakeView), 0f);

        public static readonly BindableProperty PointShadowOffsetProperty = BindableProperty.Create(nameof(PointShadowOffset), typeof(Point), typeof(PancakeView), default(Point));

        public static readonly BindableProperty ShowBordersJustForAndroidProperty = BindableProperty.Create(nameof(ShowBordersJustForAndroid), typeof(bool), typeof(PancakeView), false);

        /// <summary>
        /// Clipping defaults to on, unlike the other flags here.
        /// </summary>
        public static readonly BindableProperty IsClippedProperty = BindableProperty.Create(nameof(IsClipped), typeof(bool), typeof(PancakeView), true);

        /// <summary>
        /// Defaults to 4, the rectangle case.
        /// </summary>
        public static readonly BindableProperty SidesProperty = BindableProperty.Create(nameof(Sides), typeof(int), typeof(PancakeView), 4);

        public static readonly BindableProperty OffsetAngleProperty = BindableProperty.Create(nameof(OffsetAngle), typeof(double), typeof(PancakeView), 0d);

        public CornerRadius CornerRadius
        {
            get => (CornerRadius)GetValue(CornerRadiusProperty);
            set => SetValue(CornerRadiusProperty, value);
        }

        public bool HasShadow
        {
            get => (bool)GetValue(HasShadowProperty);
            set => SetValue(HasShadowProperty, value);
        }

        public int Elevation
        {
            get => (int)GetValue(ElevationProperty);
            set => SetValue(ElevationProperty, value);
        }

        public Color BorderColor
        {
            get => (Color)GetValue(BorderColorProperty);
            set => SetValue(BorderColorProperty, value);
        }

        public float BorderThickness
        {
            get => (float)GetValue(BorderThicknessProperty);
            set => SetValue(BorderThicknessProperty, value);
        }

        public BorderDrawingStyle BorderDrawingStyle
        {
            get => (BorderDrawingStyle)GetValue(BorderDrawingStyleProperty);
            set => SetValue(BorderDrawingStyleProperty, value);
        }

        public Color ShadowColor
        {
            get => (Color)GetValue(ShadowColorProperty);
            set => SetValue(ShadowColorProperty, value);
        }

        public CornerRadius ShadowCornerRadius
        {
            get => (CornerRadius)GetValue(ShadowCornerRadiusProperty);
            set => SetValue(ShadowCornerRadiusProperty, value);
        }

        public float ShadowOpacity
        {
            get => (float)GetValue(ShadowOpacityProperty);
            set => SetValue(ShadowOpacityProperty, value);
        }

        public Point PointShadowOffset
        {
            get => (Point)GetValue(PointShadowOffsetProperty);
            set => SetValue(PointShadowOffsetProperty, value);
        }

        /// <summary>
        /// When set, the border is drawn on Android only; other platforms leave it out.
        /// </summary>
        public bool ShowBordersJustForAndroid
        {
            get => (bool)GetValue(ShowBordersJustForAndroidProperty);
            set => SetValue(ShowBordersJustForAndroidProperty, value);
        }

        /// <summary>
        /// Clips the content to the rounded outline.
        /// </summary>
        public bool IsClipped
        {
            get => (bool)GetValue(IsClippedProperty);
            set => SetValue(IsClippedProperty, value);
        }

        /// <summary>
        /// Number of sides of the outline; 4 is a (rounded) rectangle, any other value a polygon.
        /// </summary>
        public int Sides
        {
            get => (int)GetValue(SidesProperty);
            set => SetValue(SidesProperty, value);
        }

        /// <summary>
        /// Rotation of a polygon outline in degrees.
        /// </summary>
        public double OffsetAngle
        {
            get => (double)GetValue(OffsetAngleProperty);
            set => SetValue(OffsetAngleProperty, value);
        }

        /// <summary>
        /// Starts from fully transparent and fades the view in.
        /// </summary>
        public async Task FadeIn()
        {
            // Opacity is reset first so the fade always runs the full range from 0 to 1, even if
            // the view was already partly or fully visible.
            Opacity = 0;
            // The returned task completes when the animation ends or is cancelled; FadeTo's
            // cancelled flag is dropped.
            await this.FadeTo(1, FADE_IN_DURATION, Easing.CubicIn);
        }
    }
}
