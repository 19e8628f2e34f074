/*
 * Welcome bonus popup that only fills the shared description from resources; Value stays unset.
 */
using Dralevik.Mobile.Resources;

namespace Dralevik.Mobile.ViewModels.Popups.Bonuses
{
    public class WelcomeBonusPopupViewModel : BaseBonusPopupViewModel
    {
        public WelcomeBonusPopupViewModel()
        {
            Description = AppResources.WelcomeBonusDescription;
        }
    }
}
