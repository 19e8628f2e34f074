/*
 * Drives the password-reset screen. The reset command trims and validates the email and asks the
 * user profile manager to reset the password for its lowercase form. It then either confirms in a
 * popup and goes back, or marks the email field with an offline or reset error. The other commands
 * open the terms and privacy pages or jump to sign-up from the root.
 */
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using System.Windows.Input;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Interfaces.Managers;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.ViewModels.Base;
using Dralevik.Mobile.ViewModels.Popups;
using Dralevik.Mobile.Validations;
using Dralevik.Mobile.Validations.Rules;
using Dralevik.Mobile.WebClients.ResponseWrappers;

namespace Dralevik.Mobile.ViewModels.Authorizations
{
    [SuppressMessage("ReSharper", "ArrangeRedundantParentheses")]
    public class ForgotPasswordViewModel : BasePageViewModel
    {
        /// <summary>
        /// Defaults to true; the class only exposes it for binding.
        /// </summary>
        private bool _needToShowSignUpButton = true;

        private ICommand _openSignUpPageCommand;
        private ICommand _resetPasswordCommand;
        private ICommand _showTermsOfUseCommand;
        private ICommand _showPrivacyPolicyCommand;

        WebBrowserLauncher WebBrowserLauncher => DependencyService.Container.Resolve<WebBrowserLauncher>();

        IUserProfileManager UserProfileManager => DependencyService.Container.Resolve<IUserProfileManager>();

        public ICommand ResetPasswordCommand => _resetPasswordCommand ?? (_resetPasswordCommand = new AsyncCommand(OnResetPasswordCommand));

        public ICommand OpenSignUpPageCommand => _openSignUpPageCommand ?? (_openSignUpPageCommand = new AsyncCommand(OnCreateAccountCommand));

        public ICommand ShowTermsOfUseCommand => _showTermsOfUseCommand ?? (_showTermsOfUseCommand = new AsyncCommand(OnShowTermsOfUseCommandAsync));

        public ICommand ShowPrivacyPolicyCommand => _showPrivacyPolicyCommand ?? (_showPrivacyPolicyCommand = new AsyncCommand(OnShowPrivacyPolicyCommandAsync));

        public ValidatableObject<string> Email { get; }

        public bool NeedToShowSignUpButton
        {
            get => _needToShowSignUpButton;
            set => SetField(ref _needToShowSignUpButton, value);
        }

        public ForgotPasswordViewModel()
        {
            Title = AppResources.ForgotPasswordForgotPasswordTitle;
            CanGoBack = true;

            // Email must be non-empty, pass the email rule and be at most 255 characters.
            Email = new ValidatableObject<string>
                {Validations = {new IsNotNullOrEmptyRule(), new EmailRule(), new MaxNumberOfCharactersRule(255)}};
        }

        private async Task OnShowTermsOfUseCommandAsync()
        {
            TrackClickEvent("terms");
            await WebBrowserLauncher.OpenTermsAndConditionsAsync();
        }

        private async Task OnShowPrivacyPolicyCommandAsync()
        {
            TrackClickEvent("privacy");
            await WebBrowserLauncher.OpenPrivacyPolicyAsync();
        }

        private async Task OnCreateAccountCommand()
        {
            TrackClickEvent("create_account");

            // Returns to the root before pushing sign-up so the forgot-password page is not left
            // beneath it.
            await NavigationService.NavigateToRootAsync();
            await NavigationService.NavigateToAsync<SignUpViewModel>(new SignUpViewModel());
        }

        private async Task OnResetPasswordCommand()
        {
            TrackClickEvent("reset");

            // The null-conditional keeps a never-edited field null, which the not-empty rule then
            // rejects instead of Trim throwing.
            Email.Value = Email.Value?.Trim();

            if (Email.Validate())
            {
                DialogService.ShowPleaseWaitView(false);

                BaseResponseWrapper response;

                // Lowercased only in the request; the field keeps the trimmed text as typed.
                response = await UserProfileManager.ResetPasswordAsync(Email.Value.ToLower());
                
                
                DialogService.ClosePleaseWaitView();

                if (response?.Success == true)
                {
                    await DialogService.ShowPopup<PopupResult, NewAlertPopupViewModel>(
                        new NewAlertPopupViewModel
                        {
                            Message = AppResources.ForgotPasswordSuccessText,
                            ButtonText = AppResources.Ok,
                            PageName = "reset_password"
                        });
                    // Going back waits until the user closes the success popup.
                    await NavigationService.NavigateBackAsync();
                }
                else
                {
                    // A null response or a connection failure shows the offline message; any other
                    // failure shows the reset error.
                    Email.Error = response == null || response.ErrorType == ResponseErrorType.ConnectFailure ? AppResources.YouSeemOffline : AppResources.ForgotPasswordResetPasswordExistError;
                    Email.IsValid = false;
                }
            }
        }
    }
}
