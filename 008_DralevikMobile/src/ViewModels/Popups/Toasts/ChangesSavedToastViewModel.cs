/*
 * A toast that passes a fixed timeout of 1000 to the base.
 */
namespace Dralevik.Mobile.ViewModels.Popups.Toasts
{
    public class ChangesSavedToastViewModel: BaseToastViewModel
    {
        public ChangesSavedToastViewModel() : base(1000)
        {
        }
    }
}
