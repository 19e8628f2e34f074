/*
 * Purchase confirmation popup showing the user's email, which is read once from shared preferences
 * at construction, so later changes are not picked up.
 */
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.Services.TormeTor;
using Dralevik.Mobile.Interfaces;


namespace Dralevik.Mobile.ViewModels.Popups.Tormetor
{
    public class ConfirmationPurchaseViewModel : BasePopupViewModel<PopupResult>
    {
        public string UserEmail { get; }

        public ConfirmationPurchaseViewModel()
        {
            UserEmail = DependencyService.Container.Resolve<ISharedPreferences>().UserEmail;
        }
    }
}
