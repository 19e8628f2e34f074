using Xamarin.Forms;

namespace Dralevik.Mobile.Effects
{
    /// <summary>
    /// Effect to disable Android Ripple Effect
    /// </summary>
    public class DisableRippleEffect : RoutingEffect
    {
        /// <summary>
        /// The platform effect is found by this exact resolution name, so it must stay in step with
        /// the export on each platform.
        /// </summary>
        public DisableRippleEffect()
            : base("Dralevik.Mobile.Effects.DisableRippleEffect")
        {
        }
    }
}
