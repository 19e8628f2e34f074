/*
 * Shows the welcome-bonus popup: builds its view model with the bonus value formatted as dollars
 * and passes it to the dialog service, which is resolved from the container on each access.
 */
using System.Threading.Tasks;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Models.ResponseModel;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.ViewModels.Popups.Bonuses;

namespace Dralevik.Mobile.Helpers.BonusStrategies
{
    public class WelcomeBonusPopupStrategy : IBonusPopupStrategy
    {
        private IDialogService DialogService => DependencyService.Container.Resolve<IDialogService>();

        public Task ShowPopupAsync(BonusResponseModel bonus)
        {
            var viewmodel = new WelcomeBonusPopupViewModel();
            // For a Value of 10 this gives "$10".
            viewmodel.Value = $"${bonus.Value}";
            
            return DialogService.ShowPopup<PopupResult, WelcomeBonusPopupViewModel>(viewmodel, true, true);
        }
    }
}
