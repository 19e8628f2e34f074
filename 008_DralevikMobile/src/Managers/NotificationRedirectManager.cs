/*
 * Opens the My Items tab on the tag named by a push notification, and opens cashback tag links in
 * the in-app browser. While App.IsLoading is true, a push is not shown. Its tag id is kept in a
 * single slot until TryToProcessUnhandledPushIfNeeded replays it, and a later push during loading
 * replaces an earlier one. Display fetches the tag and switches tabs only for a logged-in user
 * with a successful, non-null result. Invalidate does nothing, so a pending tag id survives it.
 */
using System;
using System.Threading.Tasks;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Interfaces.DataServices;
using Dralevik.Mobile.Interfaces.Managers;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Log;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.Services.ConfigurationFeatures;
using Dralevik.Mobile.ViewModels;
using Dralevik.Mobile.ViewModels.Items;

namespace Dralevik.Mobile.Managers
{
    public class NotificationRedirectManager : IInvalidatable
    {
        private readonly IDialogService _dialogService;
        private readonly ISharedPreferences _sharedPreferences;
        private readonly WebBrowserLauncher _webBrowserLauncher;
        private readonly FeaturesConfigurationService _featuresConfigurationService;

        private ITagService TagService => DependencyService.Container.Resolve<ITagService>();

        /// <summary>
        /// This holds at most one pending tag; null means nothing is waiting.
        /// </summary>
        private int? _unhandledTagId;

        public NotificationRedirectManager(
            IDialogService dialogService,
            ISharedPreferences sharedPreferences,
            WebBrowserLauncher webBrowserLauncher,
            FeaturesConfigurationService featuresConfigurationService)
        {
            _dialogService = dialogService;
            _sharedPreferences = sharedPreferences;
            _webBrowserLauncher = webBrowserLauncher;
            _featuresConfigurationService = featuresConfigurationService;
        }

        public void Invalidate()
        {
        }

        public async Task Redirect(TagViewModel model)
        {
            await TryDisplayPushNotification(model.Id);
        }
        
        public async Task TryToProcessUnhandledPushIfNeeded()
        {
            if (_unhandledTagId != null)
            {
                Logger.LogInfo($"Unhandled push notification - Try to open product page from push notification. Tag id: {_unhandledTagId}");
                await DisplayPushNotification(_unhandledTagId.Value);
                // It is cleared only after the display completes, so an exception leaves the id
                // pending for another attempt.
                _unhandledTagId = null;
            }
        }

        private async Task TryDisplayPushNotification(int tagId)
        {
            if (!App.IsLoading)
            {
                await DisplayPushNotification(tagId);
                // This is logged after the display finishes, not before.
                Logger.LogInfo($"Notification redirect - Try to open product page from push notification. Tag id from push: {tagId}");
            }
            else
            {
                _unhandledTagId = tagId;
                Logger.LogInfo($"Can not handle push - app is loading. Tag id from push: {tagId}");
            }
        }

        private async Task DisplayPushNotification(int tagId)
        {
            // The tag fetch, the login check and the tab switch all run inside the main-thread
            // delegate.
            await Xamarin.Forms.Device.InvokeOnMainThreadAsync(async () =>
            {
                var tagModel = await TagService.GetTagByIdAsync(tagId, false);
                if (tagModel != null && tagModel.IsSuccess && tagModel.Data != null)
                {
                    var isLoggedIn = await DependencyService.Container.Resolve<IAuthorizationService>().CheckIsUserLoggedInAsync();
                    // When no user is logged in, the helper is not resolved and the tag is dropped
                    // without a log entry.
                    var tabbedPageHelper = isLoggedIn ? DependencyService.Container.Resolve<TabbedPageHelper>() : null;
                    tabbedPageHelper?.SetSelectedTab(TabType.MyItems, tagModel.Data);
                }
            });
        }

        public async Task RedirectToCashbackTagAsync(Models.TagSaveResult saveResult)
        {
            // Nothing opens when OriginalUrl is empty. The link itself is built from the user id,
            // TagId and RuleName, with a per-platform source string.
            if (!string.IsNullOrEmpty(saveResult.OriginalUrl))
            {
                var url = RedirectHelper.GetRelativeTagUrl(_sharedPreferences.UserId, saveResult.TagId, saveResult.RuleName, DeviceExtensions.OnPlatform("iPhoneCahbackNotification", "AndroidCashbackNotification"), true);
                await _webBrowserLauncher.OpenLinkInAppWithDelayAsync(url);
            }
        }

    }
}
