/*
 * Decides when to show the in-app store review popup and acts on the answer. A trigger either runs
 * at once through AskUserToReviewApplicationImmediatelyAsync, or AskUserToReviewApplication stores
 * it in shared preferences and OnResumeAsync replays it, then resets it to None. Each ask passes
 * three gates in order: no popup already open; CanAskReview, which needs feature settings loaded
 * by InitializeAsync, three months since the last accepted popup, and a top page that is not a
 * WebBrowserPage; and IsNeedToAskReview, whose per-trigger counters live in shared preferences.
 * Invalidate drops the feature settings, which blocks every ask until InitializeAsync runs again.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Interfaces.Handlers;
using Dralevik.Mobile.Interfaces.Managers;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Pages;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.Services.ConfigurationFeatures;
using Dralevik.Mobile.Storage.Interfaces;
using Dralevik.Mobile.Services.Data;
using Dralevik.Mobile.ViewModels.Popups;
using Xamarin.Forms;
using DependencyService = Dralevik.Mobile.Services.DependencyService;

namespace Dralevik.Mobile.Managers
{
    public class StoreReviewManager : IAppResumeHandler, IInvalidatable
    {
        private readonly ISettingsRepository _settingsRepository;
        private readonly ISharedPreferences _sharedPreferences;
        private readonly FeaturesConfigurationService _featuresConfigurationService;
        /// <summary>
        /// Stays set while a popup is awaited, so a second ask arriving in that time returns
        /// immediately.
        /// </summary>
        private bool _isPopupShown;

        /// <summary>
        /// Null until InitializeAsync completes, and null again after Invalidate. While it is null,
        /// CanAskReview returns false, which also keeps IsNeedToAskReview from dereferencing it.
        /// </summary>
        private ExperienceFeedbackFeatureModel _configurationFeatureModel;

        private bool CanAskReview
        {
            get
            {
                if (_configurationFeatureModel != null)
                {
                    var lastSavedDate = _sharedPreferences.StoreReviewDisplayDate;
                    // The stored date is converted to local time before three months are added.
                    // Asking resumes only once that point is strictly before today, so after a
                    // popup accepted on a given day, the next one is allowed from the day after
                    // that day three months later.
                    lastSavedDate = lastSavedDate.ToLocalTime();

                    if (lastSavedDate.AddMonths(3) < DateTime.Today)
                    {
                        // If there is no current application or main page, the expression is null,
                        // the type test fails, and the property returns true.
                        return !(Application.Current
                            ?.MainPage?.Navigation?.NavigationStack?.Last()  is WebBrowserPage);
                    }
                }

                return false;
            }
        }

        public StoreReviewTrigger CurrentStoreReviewTrigger => _sharedPreferences.StoreReviewTrigger;

        public StoreReviewManager(
            ISettingsRepository settingsRepository,
            ISharedPreferences sharedPreferences,
            FeaturesConfigurationService featuresConfigurationService
        )
        {
            _settingsRepository = settingsRepository;
            _sharedPreferences = sharedPreferences;
            _featuresConfigurationService = featuresConfigurationService;
        }

        /// <summary>
        /// True while a deferred trigger is waiting in shared preferences for the next resume.
        /// </summary>
        public bool CanBeInvoked => _sharedPreferences.StoreReviewTrigger != StoreReviewTrigger.None;

        public async Task OnResumeAsync()
        {
            // The trigger is reset after the attempt even when a gate skipped it, so a deferred
            // trigger is tried once only.
            await AskUserToReviewApplicationImmediatelyAsync(_sharedPreferences.StoreReviewTrigger);
            _sharedPreferences.StoreReviewTrigger = StoreReviewTrigger.None;
        }

        public void Invalidate()
        {
            _configurationFeatureModel = null;
        }

        public async Task InitializeAsync()
        {
            _configurationFeatureModel = await _featuresConfigurationService
                .GetFeatureAsync<ExperienceFeedbackFeatureModel>();
        }

        public async Task AskUserToReviewApplicationImmediatelyAsync(StoreReviewTrigger trigger, object data = null)
        {
            // The order matters: IsNeedToAskReview advances counters in shared preferences, and
            // short-circuiting leaves those counters unchanged while asking is blocked.
            if (_isPopupShown || !CanAskReview || !IsNeedToAskReview(trigger, data))
            {
                return;
            }

            _isPopupShown = true;

            var popupViewModel = new StoreReviewPopupViewModel();
            var result = await DependencyService.Container.Resolve<IDialogService>()
                .ShowPopup<PopupResult, StoreReviewPopupViewModel>(popupViewModel, true, true);

            // Only an Ok result records today's date. Dismissing the popup does not start the
            // three-month wait, so the user can be asked again on a later trigger.
            switch (result)
            {
                case PopupResult.Ok:
                    await ReviewApp(popupViewModel.ReviewType, popupViewModel.Feedback, trigger);
                    _sharedPreferences.StoreReviewDisplayDate = DateTime.Today;
                    break;
            }

            _isPopupShown = false;
        }

        /// <summary>
        /// Stores the trigger only if asking is allowed right now, overwriting any earlier pending
        /// trigger; the ask itself happens in OnResumeAsync.
        /// </summary>
        public void AskUserToReviewApplication(StoreReviewTrigger trigger)
        {
            if (CanAskReview)
            {
                _sharedPreferences.StoreReviewTrigger = trigger;
            }
        }

        private async Task ReviewApp(StoreReviewType reviewType, string feedback, StoreReviewTrigger trigger)
        {
            // Good opens the platform store review prompt. Sad also opens that prompt on iOS and
            // then sends the feedback text with its trigger through StoreReviewService. Other
            // review types do nothing.
            switch (reviewType)
            {
                case StoreReviewType.Good:
                    await DependencyService.Container.Resolve<IStoreReviewService>().ShowStoreReviewControllerAsync();
                    break;
                case StoreReviewType.Sad:
                    if (Device.RuntimePlatform == Device.iOS)
                    {
                        await DependencyService.Container.Resolve<IStoreReviewService>()
                            .ShowStoreReviewControllerAsync();
                    }

                    await DependencyService.Container.Resolve<StoreReviewService>().SendApplicationReviewAsync(reviewType, trigger, feedback);
                    break;
            }
        }

        private bool IsNeedToAskReview(StoreReviewTrigger trigger, object data)
        {
            var result = false;
            switch (trigger)
            {
                case StoreReviewTrigger.AfterSavingTag:
                    // A threshold of zero or less turns this trigger off. Otherwise the code
                    // counts saved items since the last recorded baseline. Example: with a
                    // threshold of 5, a baseline of 10 and a counter of 15, 15 - 10 = 5 meets the
                    // threshold, and 15 becomes the new baseline.
                    if (_configurationFeatureModel.NumberOfTagsNeededToAskReview > 0)
                    {
                        var settings = _settingsRepository.FirstAsync().Result;
                        if (settings != null && settings.SavedItemsCounter - _sharedPreferences.StoreReviewTagCount >=
                            _configurationFeatureModel.NumberOfTagsNeededToAskReview)
                        {
                            _sharedPreferences.StoreReviewTagCount = settings.SavedItemsCounter;
                            result = true;
                        }
                    }

                    break;

                case StoreReviewTrigger.ClickAlert:
                    // Because of the && short circuit, the persistent counter is incremented only
                    // when the threshold is positive. With a threshold of 3, the third call
                    // returns true and resets the counter to 0.
                    if (_configurationFeatureModel.NumberOfNotificationsNeededToAskReview > 0 &&
                        ++_sharedPreferences.StoreReviewNotificationCount >=
                        _configurationFeatureModel.NumberOfNotificationsNeededToAskReview)
                    {
                        _sharedPreferences.StoreReviewNotificationCount = 0;
                        result = true;
                    }

                    break;

                case StoreReviewTrigger.CreateListProducts:
                    // data must be an item count boxed as int; any other data, including null,
                    // leaves the result false.
                    if (_configurationFeatureModel.NumberOfTagsInListNeededToAskReview > 0 && (data is int itemsCount))
                    {
                        if (itemsCount >= _configurationFeatureModel.NumberOfTagsInListNeededToAskReview)
                        {
                            result = true;
                        }
                    }

                    break;

                case StoreReviewTrigger.AfterPurchase:
                // These triggers always pass this check, leaving only the earlier gates. None and
                // any trigger not listed fall through to false.
                case StoreReviewTrigger.UseCoupon:
                case StoreReviewTrigger.MarkFulfilled:
                    result = true;
                    break;
            }

            return result;
        }
    }
}
