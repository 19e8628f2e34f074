/*
 * Adds plain positive and negative button captions to the animation popup view model.
 */
namespace Dralevik.Mobile.ViewModels.Popups
{
    public class AnimationDoubleButtonsPopupViewModel : AnimationPopupViewModel
    {
        public string PositiveButtonText { get; set; }
        public string NegativeButtonText { get; set; }
    }
}
