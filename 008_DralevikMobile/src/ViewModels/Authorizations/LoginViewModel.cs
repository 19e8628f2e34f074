/*
 * Drives the email sign-in screen. Two validated fields, login and password, feed
 * IsLoginFormValid, and the email login command trims and validates both before calling the
 * authorization service. On success it marks the walkthrough onboarding as finished, opens the
 * main screen and clears the pages beneath it. On failure it puts the server's message, or a
 * fallback, into WarningMessage and marks both fields invalid. Back navigation and the
 * forgot-password link choose their behaviour from GuestUserId, FromGetStartedPage and IsMerge,
 * state that lives partly in the base authorization view model.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using Newtonsoft.Json;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Handlers;
using Dralevik.Mobile.Models.ResponseModels;
using Dralevik.Mobile.Models.ResponseModels.Authorization;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.ViewModels;
using Dralevik.Mobile.ViewModels.Popups;
using Dralevik.Mobile.Validations;
using Dralevik.Mobile.Validations.Rules;
using Dralevik.Mobile.WebClients.ResponseWrappers;
using Device = Xamarin.Forms.Device;
using Dralevik.Mobile.Interfaces.Managers;

namespace Dralevik.Mobile.ViewModels.Authorizations
{
    public class LoginViewModel : BaseAuthorizationViewModel
    {
        #region -- Private properties --

        /// <summary>
        /// Backing fields for the commands below; each is built once, on the first read of its
        /// public property through ??=, and then reused.
        /// </summary>
        private ICommand _openMainAuthorizationPageCommand;
        private ICommand _emailLoginCommand;
        private ICommand _openForgotPasswordPageCommand;

        #endregion

        #region -- Public properties --

        private ValidatableObject<string> _login;
        public ValidatableObject<string> Login
        {
            get => _login;
            set => SetField(ref _login, value);
        }

        private ValidatableObject<string> _password;
        public ValidatableObject<string> Password
        {
            get => _password;
            set => SetField(ref _password, value);
        }

        /// <summary>
        /// WarningMessage must also be empty, so after a failed attempt the form stays invalid
        /// until the warning is cleared; being computed, it needs the explicit OnPropertyChanged
        /// raised in OnEmailLoginCommand.
        /// </summary>
        public bool IsLoginFormValid => Password.IsValid && Login.IsValid && string.IsNullOrEmpty(WarningMessage);

        /// <summary>
        /// Hidden while merging or when the screen was opened from the get-started page; the same
        /// value is passed on to the forgot-password page.
        /// </summary>
        public bool IsSignUpButtonVisible => !IsMerge && !FromGetStartedPage;

        public bool FromGetStartedPage { get; set; }

        #endregion

        #region -- Commands --

        public ICommand EmailLoginCommand => _emailLoginCommand ??= new AsyncCommand(OnEmailLoginCommand);

        public ICommand OpenForgotPasswordPageCommand => _openForgotPasswordPageCommand ??= new AsyncCommand(OnOpenForgotPasswordPageCommand);

        public ICommand OpenMainAuthorizationPageCommand => _openMainAuthorizationPageCommand ??= new AsyncCommand(OnOpenMainAuthorizationPageCommand);

        #endregion

        #region -- Constructor --

        public LoginViewModel()
        {
            ShowPrivacyCheckBox = false;
            Title = AppResources.LoginText;

            // The password must be non-empty, free of invalid symbols and 8 to 128 characters
            // long; too-short input gets its own message.
            Password = new ValidatableObject<string>
            {
                Validations =
                {
                    new IsNotNullOrEmptyRule(),
                    new InvalidSymbolsRule(),
                    new MinNumberOfCharactersRule(8, AppResources.LoginShortPasswordError),
                    new MaxNumberOfCharactersRule(128)
                }
            };

            // The login must be a non-empty email address of at most 255 characters.
            Login = new ValidatableObject<string>
            {
                Validations =
                {
                    new IsNotNullOrEmptyRule(),
                    new EmailRule(),
                    new MaxNumberOfCharactersRule(255)
                }
            };

            CanGoBack = true;
            // Assigned after the rules are attached, so the password starts as an empty string
            // rather than null.
            Password.Value = string.Empty;
        }

        #endregion

        #region -- Private helpers --

        private async Task OnOpenMainAuthorizationPageCommand()
        {
            TrackClickEvent("authorisation");
            await NavigationService.NavigateBackOrReplaceAsync<MainAuthorizationViewModel>(needShowAnimation: true);
        }

        private async Task OnOpenForgotPasswordPageCommand()
        {
            TrackClickEvent("forgot_password");
            await NavigationService.NavigateToAsync<ForgotPasswordViewModel>(new ForgotPasswordViewModel { NeedToShowSignUpButton = IsSignUpButtonVisible }, needShowAnimation: true);
        }

        private async Task OnEmailLoginCommand()
        {
            TrackClickEvent("login");

            // Trim only when there is text, because calling Trim on a null Value would throw.
            if (!string.IsNullOrEmpty(Login.Value))
            {
                Login.Value = Login.Value.Trim();
            }

            // The non-short-circuit & makes both Validate calls run, so each field gets its error
            // state even when the login already fails.
            var validLogin = Login.Validate() & Password.Validate();

            if (validLogin)
            {
                await LoginByEmail(GuestUserId);
            }
            else
            {
                // The login error wins; the password error is shown only when the login has none.
                WarningMessage = !string.IsNullOrEmpty(Login.Error) ? Login.Error : Password.Error;
            }

            OnPropertyChanged(nameof(IsLoginFormValid));
        }

        private async Task LoginByEmail(int? guestUserId = null)
        {
            DialogService.ShowPleaseWaitView();
            var response = await AuthorizationService.LoginEmailAsync(Login.Value.Trim().ToLower(), Password.Value, guestUserId);
            DialogService.ClosePleaseWaitView();

            // A null response is treated as a failure.
            if (response?.Success == true)
            {
                // With a guest session, the container's MainViewModel refreshes the current user's
                // properties before navigation.
                if (GuestUserId.HasValue)
                {
                    await DependencyService.Container.Resolve<MainViewModel>().InvalidateCurrentUserPropertiesAsync(false);
                }

                CompleteWalkthroughOnboarding();
                await NavigationService.NavigateToAsync<MainViewModel>(new MainViewModel(), needShowAnimation: true);
                // Cleared after navigating, so the main page is left with nothing beneath it and
                // back cannot return to the login screen.
                NavigationService.ClearNavigationStackBeforeCurrentPage();
            }
            else
            {
                WarningMessage = response?.UserErrorMessage ?? AppResources.SomethingWentWrong;
                // Marking both fields invalid turns IsLoginFormValid false together with the
                // warning.
                Login.IsValid = false;
                Password.IsValid = false;
            }
        }

        #endregion

        protected override async Task OnGoBackCommandAsync()
        {
            // Guest and get-started flows simply go back; otherwise back-or-replace lands on the
            // main authorization page.
            if (GuestUserId.HasValue || FromGetStartedPage)
            {
                await NavigationService.NavigateBackAsync(needShowAnimation: true);
            }
            else
            {
                await NavigationService.NavigateBackOrReplaceAsync<MainAuthorizationViewModel>(needShowAnimation: true);
            }
        }

        private void CompleteWalkthroughOnboarding()
        {
            // The preference is written only when it is not already set.
            if (!SharedPreferences.OnboardingWalkthroughFinished)
            {
                SharedPreferences.OnboardingWalkthroughFinished = true;
            }
        }
    }
}
