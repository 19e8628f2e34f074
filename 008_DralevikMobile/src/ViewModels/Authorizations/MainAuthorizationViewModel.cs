/*
 * Backs the landing authorization screen, which offers sign in, sign up, continue as guest, and
 * the terms and privacy pages. Each command logs a click event before it acts. InitializeAsync
 * subscribes this view model to app-pause events and runs the application upgrade service;
 * OnPopped unsubscribes it from both resume and pause. The guest command shows a popup. Its Cancel
 * ("no thanks") signs up as a guest and opens the main screen, while its Ok leads to the same
 * sign-up page as the sign-up button.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Handlers;
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.Interfaces.Handlers;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Models.ResponseModels.Authorization;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.ViewModels.Popups;
using Dralevik.Mobile.Validations;
using Dralevik.Mobile.Validations.Rules;
using Dralevik.Mobile.WebClients.ResponseWrappers;
using Dralevik.Mobile.Extensions;

namespace Dralevik.Mobile.ViewModels.Authorizations
{
    public class MainAuthorizationViewModel : BaseAuthorizationViewModel
    {
        #region -- Private helpers --

        /// <summary>
        /// Resolved from the container on every read rather than stored in a field.
        /// </summary>
        private WebBrowserLauncher WebBrowserLauncher => DependencyService.Container.Resolve<WebBrowserLauncher>();

        private ILifecycleHandler LifecycleHandler => DependencyService.Container.Resolve<ILifecycleHandler>();

        #endregion

        #region -- Commands --

        /// <summary>
        /// Backing fields for the commands below, each created on the first read of its property
        /// and then reused.
        /// </summary>
        private ICommand _showPrivacyPolicyCommand;
        private ICommand _showTermsOfUseCommand;
        private ICommand _openSignInPageCommand;
        private ICommand _openSignUpPageCommand;
        private ICommand _continueAsGuestCommand;

        public ICommand ContinueAsGuestCommand => _continueAsGuestCommand ??= new AsyncCommand(OnContinueAsGuestCommand);

        public ICommand OpenSignUpPageCommand => _openSignUpPageCommand ??= new AsyncCommand(OnOpenSignUpPageCommand);

        public ICommand OpenSignInPageCommand => _openSignInPageCommand ??= new AsyncCommand(OnOpenSignInPageCommand);

        public ICommand ShowTermsOfUseCommand => _showTermsOfUseCommand ??= new AsyncCommand(OnShowTermsOfUseCommandAsync);

        public ICommand ShowPrivacyPolicyCommand => _showPrivacyPolicyCommand ??= new AsyncCommand(OnShowPrivacyPolicyCommandAsync);

        #endregion

        #region -- Public properties --

        private string _bonusText;
        public string BonusText
        {
            get => _bonusText;
            set => SetField(ref _bonusText, value);
        }

        #endregion

        #region -- Overrides --

        /// <summary>
        /// Base initialization runs first; awaiting the upgrade means InitializeAsync completes
        /// only after the upgrade has run.
        /// </summary>
        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();
            LifecycleHandler.SubscribeOnAppPause(this);
            await ApplicationUpgradeService.RunApplicationUpgradeAsync();
        }

        /// <summary>
        /// Removes the lifecycle subscriptions once the page is popped off the navigation stack.
        /// </summary>
        public override void OnPopped()
        {
            base.OnPopped();
            LifecycleHandler.UnsubscribeOnAppResume(this);
            LifecycleHandler.UnsubscribeOnAppPause(this);
        }
        #endregion

        #region -- Private helpers --

        private async Task OnOpenSignUpPageCommand()
        {
            TrackClickEvent("sign_up");
            await ShowSignupPageAsync();
        }

        private async Task OnOpenSignInPageCommand()
        {
            TrackClickEvent("sign_in");
            // A fresh LoginViewModel is created per tap with FromGetStartedPage left false, so its
            // back command returns here through back-or-replace.
            await NavigationService.NavigateToAsync<LoginViewModel>(new LoginViewModel(), needShowAnimation: true);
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

        private async Task OnContinueAsGuestCommand()
        {
            TrackClickEvent("continue_as_guest");
            // The popup's Ok button is labelled as creating an account, and its Cancel button as
            // declining.
            var popupResult = await DialogService.ShowPopup<PopupResult, ContinueAsGuestPopupViewModel>(
                    new ContinueAsGuestPopupViewModel
                    {
                        AnimationSource = AnimationSourceProvider.ContinueAsGuestAnimationSource,
                        Title = AppResources.ContinueAsGuestPopupTitle,
                        Message = AppResources.ContinueAsGuestPopupMessage,
                        OkButtonText = AppResources.ContinueAsGuestPopupCreateAccountButton,
                        CancelButtonText = AppResources.NoThanks
                    });

            switch (popupResult)
            {
                // Declining account creation signs the user up as a guest, with the wait view
                // shown around the call.
                case PopupResult.Cancel:
                    DialogService.ShowPleaseWaitView();
                    var guestSignResult = await AuthorizationService.SignUpAsGuestAsync();
                    DialogService.ClosePleaseWaitView();

                    // Navigation happens only when Success is set and Data is present; otherwise
                    // the user stays on this screen and no message is set here.
                    if (guestSignResult.Success && guestSignResult.Data != null)
                    {
                        await NavigationService.NavigateToAsync<MainViewModel>(new MainViewModel(), needShowAnimation: true);
                        // Clears the stack so the main page has nothing beneath it.
                        NavigationService.ClearNavigationStackBeforeCurrentPage();
                    }

                    break;

                // Accepting account creation goes to the same sign-up page as the sign-up button.
                case PopupResult.Ok:
                    await ShowSignupPageAsync();
                    break;
            }
        }

        private async Task ShowSignupPageAsync()
        {
            // The checkbox appears on sign-up only if this screen shows it and it is still
            // unchecked, e.g. shown and unchecked gives true, while already checked gives false.
            await NavigationService.NavigateToAsync<SignUpViewModel>(new SignUpViewModel { ShowPrivacyCheckBox = ShowPrivacyCheckBox && !IsPrivacyBoxChecked }, needShowAnimation: true);
        }

        #endregion
    }
}
