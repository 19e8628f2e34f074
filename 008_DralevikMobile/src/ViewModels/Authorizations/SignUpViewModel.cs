/*
 * Implements the sign-up screen on top of CreateAccountViewModel. It registers the email and
 * password together with the gender stored for a not-logged-in user. It then either opens the main
 * screen with a cleared stack or shows an error, and it resets the stored gender on back
 * navigation.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Handlers;
using Dralevik.Mobile.Models.ResponseModels;
using Dralevik.Mobile.Models.ResponseModels.Authorization;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.ViewModels;
using Dralevik.Mobile.ViewModels.Popups;
using Dralevik.Mobile.Validations.Rules;
using Dralevik.Mobile.WebClients.ResponseWrappers;

namespace Dralevik.Mobile.ViewModels.Authorizations
{
    public class SignUpViewModel : CreateAccountViewModel
    {
        public SignUpViewModel() : base()
        {
            Title = AppResources.SignUpTitle;
        }

        protected override async Task OnGoBackCommandAsync()
        {
            await NavigationService.NavigateBackOrReplaceAsync<MainAuthorizationViewModel>(needShowAnimation: true);
            // Reset after leaving, so a later sign-up starts from Gender.NotDefined.
            SharedPreferences.NotLoggedInUserSelectedGender = Gender.NotDefined;
        }

        protected override async Task SignUp()
        {
            DialogService.ShowPleaseWaitView();
            var gender = SharedPreferences.NotLoggedInUserSelectedGender.GetDescription();
            // Email is trimmed and lowercased as on login; the same password fills two parameters,
            // and the fourth argument is an empty string.
            var response = await AuthorizationService.SignUpAsync(Login.Value.Trim().ToLower(), Password.Value, Password.Value, string.Empty, gender);
            DialogService.ClosePleaseWaitView();

            if (response.Success)
            {
                await NavigationService.NavigateToAsync<MainViewModel>(new MainViewModel(), needShowAnimation: true);
                // Fields are cleared after navigating and before the older pages are removed.
                ClearFields();
                NavigationService.ClearNavigationStackBeforeCurrentPage();
            }
            else
            {
                WarningMessage = response?.UserErrorMessage ?? AppResources.SomethingWentWrong;
                // Only the login field is marked invalid; the password keeps its current state.
                Login.IsValid = false;
            }
        }
    }
}
