/*
 * A popup shown to guest users that offers to sign up or sign in. Both commands follow the same
 * path: they log a named click event, fetch the current user profile, and open a page
 * (registration for sign-up, login for sign-in). That page receives the guest's profile id as
 * GuestUserId and has IsMerge set to true. The button label and the view type come in through the
 * constructor.
 */
using Dralevik.Mobile.Enums;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Dralevik.Mobile.ViewModels.Popups;
using Dralevik.Mobile.ViewModels.Authorizations;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.Interfaces.Managers;
using Dralevik.Mobile.Models.ResponseModels.Authorization;
using Dralevik.Mobile.Resources;

namespace Dralevik.Mobile.ViewModels.Limitations
{
    public class GuestLimitationViewModel : BasePopupViewModel<PopupResult>
    {
        private string _signUpButtonText;
        /// <summary>
        /// Resolved from the container on every access instead of being held in a field.
        /// </summary>
        private INavigationService NavigationService =>
            DependencyService.Container.Resolve<INavigationService>();

        private IUserProfileManager UserProfileManager =>
            DependencyService.Container.Resolve<IUserProfileManager>();

        private ICommand _openSignUpPageCommand;
        /// <summary>
        /// Created on first read and then reused, so bindings always get the same command instance.
        /// </summary>
        public ICommand OpenSignUpPageCommand => _openSignUpPageCommand
            ?? (_openSignUpPageCommand = new AsyncCommand(OnOpenSignUpPageCommand));

        private ICommand _openSignInPageCommand;
        public ICommand OpenSignInPageCommand => _openSignInPageCommand
            ?? (_openSignInPageCommand = new AsyncCommand(OnOpenSignInPageCommand));

        /// <summary>
        /// The label goes through SetField so bound views are notified; the type is kept as given.
        /// </summary>
        public GuestLimitationViewModel(string buttonText, GuestLimitationViewType type)
        {
            Type = type;
            SignUpButtonText = buttonText;
        }

        public GuestLimitationViewType Type { get; set; }
        public string SignUpButtonText
        {
            get => _signUpButtonText;
            set => SetField(ref _signUpButtonText, value);
        }

        private async Task OnOpenSignUpPageCommand()
        {
            TrackClickEvent("sign_up", null);

            // The profile's Id is what ties the new account or login back to the current guest
            // user.
            var userProfile = await UserProfileManager.GetUserProfileAsync(false, false);
            await NavigationService
                .NavigateToAsync(new ConvertFromGuestViewModel
                {
                    GuestUserId = userProfile.Id,
                    IsMerge = true
                }, true);
        }

        /// <summary>
        /// Same as the sign-up path except for the tracked name and the target page.
        /// </summary>
        private async Task OnOpenSignInPageCommand()
        {
            TrackClickEvent("sign_in", null);
            var userProfile = await UserProfileManager.GetUserProfileAsync(false, false);
            await NavigationService
                .NavigateToAsync(new LoginViewModel
                {
                    GuestUserId = userProfile.Id,
                    IsMerge = true
                }, true);
        }
    }
}
