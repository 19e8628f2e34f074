using Xamarin.Forms;

namespace Dralevik.Mobile.Effects
{
    /// <summary>
    /// Effect to apply safe area padding
    /// </summary>
    public class SafeAreaPaddingEffect : RoutingEffect
    {
        /// <summary>
        /// The platform effect is found by this exact resolution name, so it must stay in step with
        /// the export on each platform.
        /// </summary>
        public SafeAreaPaddingEffect()
            : base("Dralevik.Mobile.Effects.SafeAreaPaddingEffect")
        {
        }
    }
}
