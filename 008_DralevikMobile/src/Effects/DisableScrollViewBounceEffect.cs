using Xamarin.Forms;

namespace Dralevik.Mobile.Effects
{
    /// <summary>
    /// Effect to disable scroll view bounce
    /// </summary>
    public class DisableScrollViewBounceEffect : RoutingEffect
    {
        /// <summary>
        /// The platform effect is found by this exact resolution name, so it must stay in step with
        /// the export on each platform.
        /// </summary>
        public DisableScrollViewBounceEffect()
            : base("Dralevik.Mobile.Effects.DisableScrollViewBounceEffect")
        {
        }
    }
}
