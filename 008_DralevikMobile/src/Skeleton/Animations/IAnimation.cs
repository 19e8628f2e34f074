/*
 * Declares starting and stopping an animation on a given BindableObject.
 */
using Xamarin.Forms;

namespace Dralevik.Mobile.Skeleton.Animations
{
    public interface IAnimation
    {
        void Start(BindableObject bindable);

        void Stop(BindableObject bindable);
    }
}
