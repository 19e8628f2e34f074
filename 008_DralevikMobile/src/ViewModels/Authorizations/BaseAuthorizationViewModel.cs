/*
 * Runs the social sign-in shared by the account screens. The social login command checks the
 * regional privacy consent and asks a provider for the matching authenticator. It then runs that
 * authenticator's login, sends the resulting user to the authorization service and, on success,
 * opens the main screen with a cleared back stack. The active authenticator stays in a field
 * during the attempt so that resume and lock-screen callbacks can cancel it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Newtonsoft.Json;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Interfaces.Handlers;
using Dralevik.Mobile.Interfaces.Platform;
using Dralevik.Mobile.Interfaces.SocialAuthenticators;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.ViewModels.Base;
using Mobile.Shared;

namespace Dralevik.Mobile.ViewModels.Authorizations
{
    public class BaseAuthorizationViewModel : BaseStartViewModel
    {
        private bool _isMerge;
        private bool _showPrivacyCheckBox;
        private bool _isPrivacyBoxChecked;
        private string _warningMessage;

        private ICommand _socialLoginCommand;
        /// <summary>
        /// Holds the authenticator of the login in progress; LoginWithSocialNetwork sets it, and
        /// OnResumeAsync and OnLockScreen read it to cancel the login.
        /// </summary>
        private ISocialAuthenticator _socialAuthenticator;

        ILifecycleHandler LifecycleHandler => DependencyService.Container.Resolve<ILifecycleHandler>();
        ISocialAuthenticatorProvider AuthenticatorProvider => DependencyService.Container.Resolve<ISocialAuthenticatorProvider>();

        protected IAuthorizationService AuthorizationService => DependencyService.Container.Resolve<IAuthorizationService>();

        public ICommand SocialLoginCommand => _socialLoginCommand ?? (_socialLoginCommand = new AsyncCommand<SocialAuthType>(OnSocialLoginCommand));
        /// <summary>
        /// When not null, the social user is sent with this id as its guest merge id, and a
        /// successful login refreshes the current user's properties before navigating.
        /// </summary>
        public int? GuestUserId { get; set; }
        public string WarningMessage
        {
            get => _warningMessage;
            set => SetField(ref _warningMessage, value);
        }
        public bool IsMerge
        {
            get => _isMerge;
            set => SetField(ref _isMerge, value);
        }
        
        public bool IsPrivacyValid
        {
            get => _isPrivacyValid;
            set => SetField(ref _isPrivacyValid, value);
        }
        
        public bool ShowPrivacyCheckBox
        {
            get => _showPrivacyCheckBox;
            set => SetField(ref _showPrivacyCheckBox, value);
        }

        public bool IsPrivacyBoxChecked
        {
            get => _isPrivacyBoxChecked;
            set
            {
                // Checking the box clears a shown privacy error at once. Unchecking leaves
                // IsPrivacyValid alone: it goes back to false only when a login or sign-up command
                // re-evaluates consent.
                if (SetField(ref _isPrivacyBoxChecked, value) && value)
                {
                    if (!IsPrivacyValid)
                    {
                        IsPrivacyValid = true;
                    }
                }
            }
        }
        
        private bool _isPrivacyValid = true;

        public BaseAuthorizationViewModel()
        {
            var countryCode = DependencyService.Container.Resolve<ILocalize>().GetCurrentDeviceRegion();
            // The consent box appears only for device regions listed in SharedConstants; in other
            // regions consent counts as given.
            ShowPrivacyCheckBox = SharedConstants.CountryCodesWhereDisplayCheckBox.Contains(countryCode);
            LifecycleHandler.SubscribeOnAppResume(this);
        }

        public override Task OnResumeAsync()
        {
            // On iOS, a pending Apple sign-in is cancelled when the app resumes; other providers
            // and platforms keep their login running.
            DeviceExtensions.OnPlatform(iOS: () =>
            {
                if (_socialAuthenticator?.Type == SocialAuthType.Apple)
                {
                    _socialAuthenticator?.Cancel();
                }
            });

            return Task.CompletedTask;
        }

        public override void OnLockScreen()
        {
            _socialAuthenticator?.Cancel();
        }

        private async Task OnSocialLoginCommand(SocialAuthType type)
        {
            var socialTypeKey = type.GetMemberValue();

            TrackClickEvent(socialTypeKey);

            // Consent holds when the box is hidden, or when it is shown and checked. Hidden gives
            // true; shown and unchecked gives false, and the login is skipped.
            IsPrivacyValid = (ShowPrivacyCheckBox && IsPrivacyBoxChecked) || !ShowPrivacyCheckBox;
            if (IsPrivacyValid)
            {
                if (GuestUserId != null)
                {
                    await LoginWithSocialNetwork(type, GuestUserId);
                }
                else
                {
                    await LoginWithSocialNetwork(type);
                }
            }
        }

        private async Task LoginWithSocialNetwork(SocialAuthType type, int? guestId = null)
        {
            try
            {
                // Stored in the field rather than a local so the resume and lock handlers can
                // reach it; a null from the provider makes the call do nothing.
                _socialAuthenticator = AuthenticatorProvider.GetAuthenticator(type);
                if (_socialAuthenticator != null)
                {
                    var user = await _socialAuthenticator.LoginAsync();
                    // A null user means the social login produced no account, so nothing is sent
                    // to the server.
                    if (user != null)
                    {
                        DialogService.ShowPleaseWaitView(false);

                        user.GuestMergeId = guestId;
                        user.SocialAuthType = type;

                        // A social user without an email option is still logged in, but the
                        // serialized user and provider response are first logged as an analytics
                        // event.
                        if (!user.Options.ContainsKey("email"))
                        {
                            var aloomaParams = new Dictionary<string, string>
                            {
                                {"element_name", "social_login_without_email"},
                                {"social_login_payload", JsonConvert.SerializeObject(user)},
                                {"social_login_response", JsonConvert.SerializeObject(user.SocialDataResponse)},
                            };
                            
                            AnalyticsService.Instance.LogAloomaEvent("dev_log", PageName, false, aloomaParams);
                        }
                        
                        var response = await AuthorizationService.LoginSocialAsync(user);
                        DialogService.ClosePleaseWaitView();

                        if (response.Success)
                        {
                            if (GuestUserId != null)
                            {
                                await DependencyService.Container.Resolve<MainViewModel>().InvalidateCurrentUserPropertiesAsync(false);
                            }

                            // Navigation happens only on success; a failed response just closes
                            // the wait view and leaves the screen as it is.
                            await NavigationService.NavigateToAsync<MainViewModel>(new MainViewModel());

                            //after login clear the whole navigation stack
                            NavigationService.ClearNavigationStackBeforeCurrentPage();
                        }
                    }

                    _socialAuthenticator = null;
                }
            }
            catch (System.Exception e)
            {
                // Any exception from the provider, authenticator or service is tracked, not
                // rethrown, and the finally block still closes the wait view.
                AnalyticsService.TrackException(e, nameof(LoginWithSocialNetwork));
            }
            finally
            {
                DialogService.ClosePleaseWaitView();
            }
        }
    }
}
