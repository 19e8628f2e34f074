using Xamarin.Forms;

namespace Dralevik.Mobile.Effects
{
    /// <summary>
    /// Draws a line through a label's text (e.g. an old price).
    /// </summary>
    public class StrikeThroughEffect : RoutingEffect
    {
        public StrikeThroughEffect()
            : base(CrossPlatformEffects.ResolutionGroupName + "." + nameof(StrikeThroughEffect))
        {
        }
    }
}
