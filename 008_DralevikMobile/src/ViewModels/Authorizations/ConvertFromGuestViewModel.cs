/*
 * Completes sign-up for a guest by converting the guest account to an email account, using the
 * entered login and password and the gender stored in shared preferences; otherwise it shows the
 * server's error on the login field.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Models.ResponseModels.Authorization;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.ViewModels.Base;
using Dralevik.Mobile.WebClients.ResponseWrappers;

namespace Dralevik.Mobile.ViewModels.Authorizations
{
    [SuppressMessage("ReSharper", "ArrangeRedundantParentheses")]
    public class ConvertFromGuestViewModel : CreateAccountViewModel
    {
        protected override async Task SignUp()
        {
            var gender = SharedPreferences.NotLoggedInUserSelectedGender.GetDescription();
            DialogService.ShowPleaseWaitView(false);

            var response = await AuthorizationService.ConvertFromGuestEmailAsync(Login.Value.Trim(),
                Password.Value, Password.Value, string.Empty, gender);
            DialogService.ClosePleaseWaitView();

            // A server error whose message contains "This user is not guest." is treated like
            // success: user properties are refreshed and the main screen opens with a cleared
            // stack.
            if (response.Success ||
                (response.StatusCode == HttpStatusCode.InternalServerError &&
                 response.ErrorMessage.Contains("This user is not guest.")))
            {
                await DependencyService.Container.Resolve<MainViewModel>().InvalidateCurrentUserPropertiesAsync(false);
                             
                //after login clear the whole navigation stack
                await NavigationService.NavigateToAsync<MainViewModel>(new MainViewModel());
                NavigationService.ClearNavigationStackBeforeCurrentPage();
            }
            else
            {
                // Setting WarningMessage and marking Login invalid both make IsSignUpFormValid
                // false.
                WarningMessage = response.UserErrorMessage;
                Login.IsValid = false;
            }
        }
    }
}
