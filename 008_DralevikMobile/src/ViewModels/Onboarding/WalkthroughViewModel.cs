/*
 * Drives a two-slide onboarding walkthrough. The constructor builds the slides, sized to the
 * screen width, and decides whether finishing also registers for push notifications. NextCommand
 * and SkipCommand move CurrentItem. CurrentItemChangedCommand takes the shown slide, keeps
 * SelectedIndex and IsLastView in step and logs swipes. The _isHandleUserClick flag tells a
 * button-driven slide change from a swipe. Finishing, by Next or Skip on the last slide, opens the
 * authorization page, clears the navigation stack before it and records the walkthrough as
 * finished in shared preferences.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Interfaces.Platform;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Models;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.ViewModels.Authorizations;
using Dralevik.Mobile.ViewModels.Base;
using Xamarin.Forms;
using DependencyService = Dralevik.Mobile.Services.DependencyService;

namespace Dralevik.Mobile.ViewModels.Onboarding
{
    public class WalkthroughViewModel : BaseStartViewModel
    {
        private ICommand _nextCommand;
        private ICommand _currentItemChangedCommand;
        private ICommand _skipCommand;
        private bool _isLastView;
        private bool _isAllowNotificationsFinishButtonEnabled;
        /// <summary>
        /// Set by Next and Skip just before they change CurrentItem, and cleared by the next
        /// slide-change handler call, so that change is not logged as a swipe.
        /// </summary>
        private bool _isHandleUserClick;
        private WalkthroughModel _currentItem;
        private int _selectedIndex;
        private readonly ISharedPreferences _sharedPreferences = DependencyService.Container.Resolve<ISharedPreferences>();
        private IDevicePushNotificationManager DevicePushNotificationManager => DependencyService.Container.Resolve<IDevicePushNotificationManager>();

        public List<WalkthroughModel> FeaturesList { get; set; }

        public bool IsLastView
        {
            get => _isLastView;
            set => SetField(ref _isLastView, value);
        }

        public bool IsAllowNotificationsFinishButtonEnabled
        {
            get => _isAllowNotificationsFinishButtonEnabled;
            set => SetField(ref _isAllowNotificationsFinishButtonEnabled, value);
        }


        public WalkthroughModel CurrentItem
        {
            get => _currentItem;
            set => SetField(ref _currentItem, value);
        }

        public int SelectedIndex
        {
            get => _selectedIndex;
            set => SetField(ref _selectedIndex, value);
        }

        public ICommand NextCommand => _nextCommand ?? (_nextCommand = new AsyncCommand(OnNextCommandAsync));

        public ICommand SkipCommand => _skipCommand ?? (_skipCommand = new AsyncCommand(OnSkipCommand));

        public ICommand CurrentItemChangedCommand =>
            _currentItemChangedCommand ?? (_currentItemChangedCommand = new Command<WalkthroughModel>(OnCurrentItemChangedCommand));

        public WalkthroughViewModel(bool isNewOnboardingFeatureEnabled)
        {
            // Finishing registers for push notifications only on iOS and only with the new
            // onboarding flag; in every other case Next simply finishes.
            IsAllowNotificationsFinishButtonEnabled = isNewOnboardingFeatureEnabled && Device.RuntimePlatform == Device.iOS;
            
            var deviceInfoService = DependencyService.Container.Resolve<IDeviceInfoService>();

            var screenSize = deviceInfoService.GetScreenSize();
            var animationWidth = screenSize.Width;
            // Keeps the animation at a 750 by 1020 proportion of the screen width, so a width of
            // 1500 gives a height of 2040.
            var animationHeight = (animationWidth / 750) * 1020;

            // Each slide's Index is also the slide id sent in analytics events, and the first
            // slide's description depends on the onboarding flag.
            FeaturesList = new List<WalkthroughModel>
            {
                new WalkthroughModel
                {
                    Index = 0,
                    AnimationWidth = (int) animationWidth,
                    AnimationHeight = (int) animationHeight,
                    AnimationSource = AnimationSourceProvider.WalkthroughSavedItemAnimationSource,
                    Title = AppResources.WalkthroughSaveItemTitle,
                    Description = isNewOnboardingFeatureEnabled ? AppResources.WalkthroughSaveItemNewDescription : AppResources.WalkthroughSaveItemDescription,
                },
                new WalkthroughModel
                {
                    Index = 1,
                    AnimationWidth = (int) animationWidth,
                    AnimationHeight = (int) animationHeight,
                    AnimationSource = AnimationSourceProvider.WalkthroughAlertsAnimationSource,
                    Title = AppResources.WalkthroughAlertsTitle,
                    Description = AppResources.WalkthroughAlertsDescription,
                }
            };
        }

        private async Task OnNextCommandAsync()
        {
            if (IsLastView)
            {
                if (IsAllowNotificationsFinishButtonEnabled)
                {
                    // Registration is awaited before navigating, so it completes before the
                    // walkthrough is left.
                    await DevicePushNotificationManager.RegisterDeviceForPushAsync();
                }
                await NavigationService.NavigateToAsync<MainAuthorizationViewModel>(new MainAuthorizationViewModel());
                NavigationService.ClearNavigationStackBeforeCurrentPage();
                _sharedPreferences.OnboardingWalkthroughFinished = true;
                // The event name tells whether this finish included the notification registration.
                TrackClickEvent(IsAllowNotificationsFinishButtonEnabled ? "walkthrough_allow_notifications" : "walkthrought_done");
                return;
            }

            // Marks the coming slide change as a button press, so the change handler logs no swipe
            // for it.
            _isHandleUserClick = true;
            
            // If CurrentItem is still null, IndexOf returns -1 and Next moves to slide 0. Next
            // does not reach this line while IsLastView is true.
            var currentIndex = FeaturesList.IndexOf(CurrentItem);
            CurrentItem = FeaturesList[currentIndex + 1];
            
            // Logs the slide just moved to, so pressing Next on slide 0 sends id "1".
            var parametersDictionary = new Dictionary<string, string> { { "walkthrough_slide_id", CurrentItem.Index.ToString() } };
            TrackClickEvent("next", parametersDictionary);
        }

        private void OnCurrentItemChangedCommand(WalkthroughModel current)
        {
            // SelectedIndex comes from CurrentItem while IsLastView comes from the passed slide,
            // so both rely on the two being the same slide when this runs.
            SelectedIndex = FeaturesList.IndexOf(CurrentItem);
            IsLastView = current == FeaturesList.Last();
            // A change caused by Next or Skip is not logged here, since those commands log their
            // own events; the flag is then reset so the following swipe is logged.
            if (!_isHandleUserClick)
            {
                var parametersDictionary = new Dictionary<string, string> { { "walkthrough_slide_id", CurrentItem.Index.ToString() } };
                TrackClickEvent("swipe", parametersDictionary);
            }
            else
            {
                _isHandleUserClick = false;
            }
        }

        private async Task OnSkipCommand()
        {
            // Marks the jump to the last slide as a button change so it is not logged as a swipe.
            _isHandleUserClick = true;
            
            // Skip on the last slide finishes like Next but never registers for push
            // notifications, and it logs its own event.
            if (IsLastView)
            {
                await NavigationService.NavigateToAsync<MainAuthorizationViewModel>(new MainAuthorizationViewModel());
                NavigationService.ClearNavigationStackBeforeCurrentPage();
                _sharedPreferences.OnboardingWalkthroughFinished = true;
                TrackClickEvent("walkthrough_skip_notifications");
            }
            else
            {
                // Before the last slide, Skip only jumps to the final slide; finishing still takes
                // another Next or Skip there.
                CurrentItem = FeaturesList.Last();
                var parametersDictionary = new Dictionary<string, string> { { "walkthrough_slide_id", CurrentItem.Index.ToString() } };
                TrackClickEvent("skip", parametersDictionary);
            }
        }
    }
}
