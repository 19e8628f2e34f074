using System.Windows.Input;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Interfaces.Native;
using Xamarin.Forms;

namespace Dralevik.Mobile.Models.Native
{
    /// <summary>
    /// Last view of the native checkout: the order is placed and a confirmation mail goes to the
    /// user's address.
    /// </summary>
    public class ConfirmationViewModel : BaseNativeBottomSheetViewModel
    {
        private ICommand _doneCommand;

        public string UserEmail { get; }

        /// <summary>
        /// Closes the sheet with Ok: the purchase went through, so the item need not be saved.
        /// </summary>
        public ICommand DoneCommand => _doneCommand ??= new Command(OnDoneCommand);

        public ConfirmationViewModel(IExtensionNavigationService navigationService) : base(navigationService)
        {
            PageName = "kp_confirmation";
            UserEmail = SharedPreferences.UserEmail;
            // The order is placed, so there is no step to go back to.
            NavigationService.HasBackButton = false;
        }

        private void OnDoneCommand()
        {
            NavigationService.CloseBottomSheet(PopupResult.Ok, "done");
        }
    }
}
