/*
 * Declares a routing effect whose shadow settings are attached properties stored on the target
 * view. They are read and written through the static Get/Set pairs, so each view carries its own
 * color, radius and height while the effect itself only names the platform version. Unset values
 * give black, 0 and 0.
 */
using Xamarin.Forms;

namespace Dralevik.Mobile.Effects
{
    /// <summary>
    /// Casts a shadow under a view; ZIndex sets how high the view seems to stand (the platform
    /// turns it into elevation), ShadowColor and CornerRadius shape the shadow.
    /// </summary>
    public class ShadowViewEffect : RoutingEffect
    {
        public static readonly BindableProperty ShadowColorProperty =
            BindableProperty.CreateAttached("ShadowColor", typeof(Color), typeof(ShadowViewEffect), Color.Black);

        public static readonly BindableProperty CornerRadiusProperty =
            BindableProperty.CreateAttached("CornerRadius", typeof(double), typeof(ShadowViewEffect), 0d);

        public static readonly BindableProperty ZIndexProperty =
            BindableProperty.CreateAttached("ZIndex", typeof(float), typeof(ShadowViewEffect), 0f);

        /// <summary>
        /// The id works out to "Dralevik.Mobile.Effects.ShadowViewEffect", and the platform effect
        /// has to be exported under that same group and name to be found.
        /// </summary>
        public ShadowViewEffect()
            : base(CrossPlatformEffects.ResolutionGroupName + "." + nameof(ShadowViewEffect))
        {
        }

        public static Color GetShadowColor(BindableObject view) => (Color)view.GetValue(ShadowColorProperty);

        public static void SetShadowColor(BindableObject view, Color value) => view.SetValue(ShadowColorProperty, value);

        public static double GetCornerRadius(BindableObject view) => (double)view.GetValue(CornerRadiusProperty);

        public static void SetCornerRadius(BindableObject view, double value) => view.SetValue(CornerRadiusProperty, value);

        public static float GetZIndex(BindableObject view) => (float)view.GetValue(ZIndexProperty);

        public static void SetZIndex(BindableObject view, float value) => view.SetValue(ZIndexProperty, value);
    }
}
