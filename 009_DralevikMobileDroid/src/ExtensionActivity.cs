/*
 * Handles text shared to the app through the Android share sheet. It takes the first http or https
 * link from the shared text, checks that the user is logged in and online, and runs SnrtHelper on
 * the link. It then asks ExtensionHelper to create a tag from the link and shows the popup that
 * matches the result. OnCreate and OnNewIntent both lead into StartExtension, which always ends by
 * calling FinishAffinity, so each popup step awaits its TaskCompletionSource before returning.
 * StartExtension fills the launcher and dialog presenter fields from the dependency container
 * before any popup helper uses them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Mobile.Shared;
using Newtonsoft.Json;
using Dralevik.Mobile.Droid.Platform.AnalyticServices;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Interfaces.Platform;
using Dralevik.Mobile.Models.RequestModels.Tags;
using Dralevik.Mobile.Models.ResponseModels.Tags;
using Dralevik.Mobile.Pages.Native;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.Services.API;
using Dralevik.Mobile.WebClients;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using DependencyService = Dralevik.Mobile.Services.DependencyService;
using ISharedPreferences = Dralevik.Mobile.Interfaces.ISharedPreferences;

namespace Dralevik.Mobile.Droid
{
    /// <summary>
    /// The transparent theme, the separate task affinity and AutoRemoveFromRecents keep the share
    /// flow apart from the main app's task. SingleTop sends a second share, arriving while this
    /// activity is on top, to OnNewIntent instead of a new instance.
    /// </summary>
    [Activity(
        Label = "Karma",
        Icon = "@mipmap/icon",
        Theme = "@style/DralevikExtensionTheme",
        LaunchMode = LaunchMode.SingleTop,
        TaskAffinity = "com.dralevik.extension",
        AutoRemoveFromRecents = true,
        Exported = true,
        ScreenOrientation = ScreenOrientation.Portrait)]
    [IntentFilter(new[] { "android.intent.action.SEND" }, Categories = new[] { "android.intent.category.DEFAULT" }, DataMimeType = "text/plain")]
    public class ExtensionActivity : FormsAppCompatActivity
    {
        // This extra is read before Intent.ExtraText, so when both are present its value wins.
        private const string MIUI_URL_KEY = "com.miui.share.extra.url";
        private IApplicationLauncher _applicationLauncher;
        private INativeDialogPresenter _nativeDialogPresenter;
        private ISharedPreferences _sharedPreferences;

        // Holds the most recently constructed instance; MainActivity.OnCreate uses it to close a
        // share flow that is still running.
        public static ExtensionActivity Instance { get; private set; }

        public ExtensionActivity() => Instance = this;

        protected override async void OnCreate(Bundle savedInstanceState)
        {
            // Captured before Forms.Init so that a Forms Application which is already running is
            // kept, and a new ExtensionApp is loaded only when there is none.
            var currentApp = Xamarin.Forms.Application.Current;

            base.OnCreate(savedInstanceState);
            global::Xamarin.Forms.Forms.Init(this, savedInstanceState);

            SetContentView(Resource.Layout.activity_extension);

            if (Window != null)
            {
                // A full-screen, transparent, unpadded window lets the popups appear over the app
                // the user shared from. AdjustResize keeps input fields above the keyboard.
                Window.SetLayout(WindowManagerLayoutParams.MatchParent, WindowManagerLayoutParams.MatchParent);
                Window.DecorView.SetBackgroundColor(Android.Graphics.Color.Transparent);
                Window.DecorView.SetPadding(0, 0, 0, 0);
                Window.SetSoftInputMode(SoftInput.AdjustResize);
            }
            else
            {
                AnalyticsService.TrackException("ExtensionActivity OnCreate() Window is null(activity not visual)", "OnCreate");
            }

            if (currentApp != null)
            {
                Xamarin.Forms.Application.Current = currentApp;
            }
            else
            {
                LoadApplication(new ExtensionApp());
            }

            await StartExtension(Intent);
        }

        private async Task StartExtension(Intent intent)
        {
            // Only SEND intents that carry EXTRA_TEXT are processed; anything else goes straight
            // to FinishAffinity.
            if (Intent.ActionSend.Equals(intent?.Action) && intent?.Extras?.ContainsKey(Intent.ExtraText) == true)
            {
                _applicationLauncher = DependencyService.Container.Resolve<IApplicationLauncher>();
                _nativeDialogPresenter = DependencyService.Container.Resolve<INativeDialogPresenter>();
                (_nativeDialogPresenter as Platform.NativeDialogPresenter).Initialize(this);

                var authorizationService = DependencyService.Container.Resolve<IAuthorizationService>();
                var isLoggedIn = await authorizationService.CheckIsUserLoggedInAsync();

                if (!isLoggedIn)
                {
                    // After this alert the main app is opened so the user can sign in there.
                    await _nativeDialogPresenter.ShowAlertAsync(AppResources.ExtensionNotLoggedInError, null, AppResources.ExtensionOpenAppText);

                    await _applicationLauncher.OpenCurrentAppAsync();
                }
                else if (Connectivity.NetworkAccess == NetworkAccess.None)
                {
                    await _nativeDialogPresenter.ShowAlertAsync(AppResources.GeneralConnectionLostMessage, AppResources.GeneralConnectionLostTitle);
                }
                else
                {
                    // Must run before the API calls below, because it passes the stored auth token
                    // to both web clients.
                    InitializeServicesAsync();

                    var extraText = intent.Extras.GetString(MIUI_URL_KEY) ?? intent.Extras.GetString(Intent.ExtraText);
                    var splitItems = extraText.Split(SharedConstants.ExtensionUrlSeparators, StringSplitOptions.RemoveEmptyEntries);
                    var uriString = splitItems.FirstOrDefault(x => x.Contains("https://") || x.Contains("http://"));

                    if (!string.IsNullOrEmpty(uriString))
                    {
                        uriString = uriString.Remove(0, uriString.IndexOf("http"));

                        // A link that does not parse as an absolute Uri ends with no alert, unlike
                        // the no-link case below, which shows InvalidUrl.
                        if (Uri.TryCreate(uriString, UriKind.Absolute, out var webPageUri))
                        {
                            var webPageUrl = webPageUri.ToString();
                            // Links on these two fixed hosts are refused with a cannot-save alert
                            // instead of being tagged.
                            if (webPageUrl.Contains("https://www.shop.example") || webPageUrl.Contains("http://short.example"))
                            {
                                await _nativeDialogPresenter.ShowAlertAsync(AppResources.ExtensionCannotSaveItemText, null, null);
                            }
                            else
                            {
                                // The tag is saved only when StartSnrt reports that it finished;
                                // OnNewIntent can cancel this step with CancelSnrt.
                                var snrtFinished = await SnrtHelper.StartSnrt(webPageUrl);
                                if (snrtFinished)
                                {
                                    await SaveNRTTagAsync(webPageUrl);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Reached when no piece of the shared text contains an http or https link.
                        await ShowTagHasNotBeenSavedAsync(AppResources.InvalidUrl);
                    }
                }
            }

            // Closes this activity and the ones below it with the same affinity, so the share flow
            // leaves no screen behind.
            this.FinishAffinity();
        }

        protected override async void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);

            // A new share replaces the current one: the top popup is closed and any running Snrt
            // step is cancelled before the new intent is processed.
            _nativeDialogPresenter.ClosePopupByIndexPosition(0);
            SnrtHelper.CancelSnrt();

            await StartExtension(intent);
        }

        // Back is handed to the presenter's own navigation, and base.OnBackPressed is never
        // called, so back does not close the activity directly.
        public override void OnBackPressed()
        {
            if (_nativeDialogPresenter is Platform.NativeDialogPresenter nativeDialog)
            {
                nativeDialog.GoBack();
            }
        }

        // Only the token setup runs synchronously. Analytics setup and the share_extension click
        // event are queued on a thread-pool task that is not awaited, so the share flow does not
        // wait for them.
        private void InitializeServicesAsync()
        {
            _sharedPreferences = DependencyService.Container.Resolve<ISharedPreferences>();

            // Set auth token for extension
            var jwtToken = _sharedPreferences.AuthToken;
            DependencyService.Container.Resolve<IWebClient>().SetAuthToken(jwtToken);
            DependencyService.Container.Resolve<JavaWebClient>().SetAuthToken(jwtToken);

            Task.Run(() =>
            {
                // Initialize native analytic service
                AnalyticServiceInitializer.Initialize(this);

                // Setup user for Analytic Service
                AnalyticsService.Instance.SetupUser(_sharedPreferences.UserId, _sharedPreferences.UserEmail);

                var properties = new Dictionary<string, string>
                {
                    { "element_name", "share_extension" }
                };

                AnalyticsService.Instance.LogAloomaEvent("click", "external_browser", false, properties);
            }).ConfigureAwait(false);
        }

        // On Success the saved popup is shown with the tag id. StoreNotSupported and
        // NotProductPage each show their own popup, and any other status shows the generic
        // not-saved alert.
        private async Task SaveNRTTagAsync(string webPageUrl)
        {
            var (status, response) = await ExtensionHelper.CreateTagFromUrlAsync(webPageUrl, "android_external");

            switch (status)
            {
                case NRTStatus.Success:
                    await ShowSuccessItemSavedPopupAsync(response.Tag?.Id);
                    break;

                case NRTStatus.StoreNotSupported:
                    await ShowStoreNotSupportedPopupAsync(webPageUrl);
                    break;

                case NRTStatus.NotProductPage:
                    // The bottom sheet completes tcs when it is dismissed; only then is it removed
                    // from the top of the presenter's stack.
                    var tcs = new TaskCompletionSource<PopupResult>();
                    var notProductPageBottomSheet = new NotProductPageBottomSheet(tcs);
                    _nativeDialogPresenter.ShowPopup(() => notProductPageBottomSheet);

                    await tcs.Task;
                    _nativeDialogPresenter.ClosePopupByIndexPosition(0);
                    break;

                default:
                    await ShowTagHasNotBeenSavedAsync(AppResources.SomethingWentWrong);
                    break;
            }
        }

        // Shows the saved popup, waits 500 ms before the tooltip check and then 2 s more. If the
        // add-to-list view was not opened by then, the method returns and the activity finishes.
        // Otherwise it waits for the popup result, and on Confirm or Close with at least one
        // selected list or a NotifyWhen option, it applies them.
        private async Task ShowSuccessItemSavedPopupAsync(int? tagId)
        {
            var displayMetrics = Resources.DisplayMetrics;

            var tcs = new TaskCompletionSource<PopupResult>();
            var listService = DependencyService.Container.Resolve<IListService>();

            var itemSavedPage = new ItemSavedPopupPage(_nativeDialogPresenter, listService, _applicationLauncher, tagId, tcs);

            _nativeDialogPresenter.ShowPopup(() => itemSavedPage);

            await Task.Delay(500);

            await itemSavedPage.ShowTooltipIfNeededAsync();

            await Task.Delay(2000);

            if (itemSavedPage.IsAddToListWasOpened)
            {
                var popupResult = await tcs.Task;
                var selectedListIds = itemSavedPage.SelectedListIds;

                if ((popupResult == PopupResult.Confirm || popupResult == PopupResult.Close) && (selectedListIds.Any() || itemSavedPage.NotifyWhenOption != null))
                {
                    // A missing tag id is sent as -1.
                    await ApplyListsToTagAsync(tagId ?? -1, selectedListIds, itemSavedPage.NotifyWhenOption);
                }
            }
        }

        // The lists and the properties are sent in two separate calls. Each call is skipped when
        // its input is empty or null, and if the first call throws, the second is not attempted.
        private async Task ApplyListsToTagAsync(int tagId, List<int> listIds, TagPropertiesRequestModel properties = null)
        {
            var tagApiService = DependencyService.Container.Resolve<TagAPIService>();

            if (listIds.Any())
                await tagApiService.SetListsToTag(tagId, listIds);

            if (properties != null)
                await tagApiService.UpdatePropertiesAsync(tagId, properties);
        }

        private async Task ShowStoreNotSupportedPopupAsync(string notSupportedStoreUrl)
        {
            var tcs = new TaskCompletionSource<bool>();
            var displayMetrics = Resources.DisplayMetrics;
            // The popup width is passed in density-independent units; for example, 1080 px at a
            // density of 2.625 gives about 411.
            _nativeDialogPresenter.ShowPopup(() => new StoreNotSupportedPopupPage(_applicationLauncher, _sharedPreferences, tcs, displayMetrics.WidthPixels / displayMetrics.Density, notSupportedStoreUrl));

            await tcs.Task;
        }

        private async Task ShowTagHasNotBeenSavedAsync(string errorMessage)
        {
            // GeneralHelper inserts the error text into the ExtensionItemNotSavedError template.
            var title = GeneralHelper.GetFormattedMessageString(AppResources.ExtensionItemNotSavedError, errorMessage);
            await _nativeDialogPresenter.ShowAlertAsync(title);
        }
    }
}
