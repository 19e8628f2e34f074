using Dralevik.Mobile.Controls.Chart.TouchTracking;
using Xamarin.Forms;

namespace Dralevik.Mobile.Effects
{
    /// <summary>
    /// Reports the touches on a view through TouchAction; with Capture the view keeps getting a
    /// touch's moves after the finger leaves it.
    /// </summary>
    public class TouchEffect : RoutingEffect
    {
        public event TouchActionEventHandler TouchAction;

        public TouchEffect()
            : base(CrossPlatformEffects.ResolutionGroupName + "." + nameof(TouchEffect))
        {
        }

        public bool Capture { get; set; }

        /// <summary>
        /// Called by the platform effect for each touch on element.
        /// </summary>
        public void OnTouchAction(Element element, TouchActionEventArgs args)
        {
            TouchAction?.Invoke(element, args);
        }
    }
}
