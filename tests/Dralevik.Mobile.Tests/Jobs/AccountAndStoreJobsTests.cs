/*
 * Runs account, onboarding and store scenarios through the app's real container, against the
 * backend replacement whose address the shared server fixture supplies. Some tests call services
 * resolved from the container directly. Others put one view model on screen with StartOnAsync and
 * run its commands, or launch the whole app with LaunchedApp and tap commands while waiting for
 * pages and popups. Each account gets a unique e-mail, so tests sharing the one server do not
 * collide, and the server's /test endpoints supply OAuth codes and mailed reset tokens. J14b
 * replaces the web client with a recording DispatchProxy to inspect the request address.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text.Json;
using System.Threading.Tasks;
using System.Web;
using System;
using Dralevik.Mobile.Controls.RetailersComponents;
using Dralevik.Mobile.Droid.Platform.AnalyticServices;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.Helpers.StartPageStrategies;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Interfaces.Managers;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Models.ResponseModels.Authorization;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Services.API;
using Dralevik.Mobile.Services.Data;
using Dralevik.Mobile.Storage.Interfaces;
using Dralevik.Mobile.Tests.App;
using Dralevik.Mobile.Tests.Launcher;
using Dralevik.Mobile.ViewModels;
using Dralevik.Mobile.ViewModels.Authorizations;
using Dralevik.Mobile.ViewModels.Base;
using Dralevik.Mobile.ViewModels.Items;
using Dralevik.Mobile.ViewModels.MyAccount;
using Dralevik.Mobile.ViewModels.Onboarding;
using Dralevik.Mobile.ViewModels.Popups;
using Dralevik.Mobile.ViewModels.Tabs;
using Xunit;
using static Dralevik.Mobile.Tests.App.AppTestEnvironment;
using AppDependencyService = Dralevik.Mobile.Services.DependencyService;

namespace Dralevik.Mobile.Tests.Jobs
{
    /// <summary>
    /// Jobs J1-J15 (start-up, accounts, stores) through the app's own container against the backend replacement.
    /// </summary>
    [Collection(AppStateCollection.Name)]
    public class AccountAndStoreJobsTests : IDisposable
    {
        /// <summary>
        /// Every sign-up and sign-in here uses this password; only J10_J11 changes an account to
        /// another one.
        /// </summary>
        private const string PASSWORD = "secret-123";

        private readonly string _serverUrl;
        private readonly AppTestEnvironment _environment;

        public AccountAndStoreJobsTests(BackendServerFixture server)
        {
            // Reading Url starts the shared server on first use, so the first test constructed
            // waits for the server's health check.
            _serverUrl = server.Url;
            _environment = new AppTestEnvironment(server.Url);
        }

        /// <summary>
        /// Resolves from the static AppDependencyService.Container, which these tests share; the
        /// collection keeps them from running at the same time.
        /// </summary>
        private static T Resolve<T>() where T : class => AppDependencyService.Container.Resolve<T>();

        /// <summary>
        /// A fresh GUID in "N" form is 32 lower-case hex digits, so each address is unique and
        /// already lower case, which J5 relies on when it compares the signed-in e-mail.
        /// </summary>
        private static string NewEmail() => "job." + Guid.NewGuid().ToString("N") + "@mail.example";

        // J1: a kept session sends the next start straight to the main shell.
        [Fact]
        public async Task J1_AStartWithAKeptSessionOpensTheMainShell()
        {
            // The session stored by this sign-up must still be there after
            // AppDependencyService.Invalidate, or the provider would not choose the main page
            // strategy.
            Assert.True((await Resolve<IAuthorizationService>().SignUpAsync(NewEmail(), PASSWORD, PASSWORD, "", "NA")).Success);

            AppDependencyService.Invalidate();

            Assert.IsType<MainPageStrategy>(new StartPageStrategyProvider().Get());
        }

        // J2: "Get started" on the first-launch screen opens the walkthrough.
        [Fact]
        public async Task J2_GetStartedOpensTheWalkthrough()
        {
            var getStarted = new GetStartedViewModel();
            await StartOnAsync(getStarted);

            await RunAsync(getStarted.GetStartedCommand);

            // MainPage is cast to a NavigationPage; the walkthrough must be the top page on its
            // stack and must have two slides.
            var stack = ((Xamarin.Forms.NavigationPage)Xamarin.Forms.Application.Current.MainPage).Navigation.NavigationStack;
            var walkthrough = Assert.IsType<WalkthroughViewModel>(stack.Last().BindingContext);
            Assert.Equal(2, walkthrough.FeaturesList.Count);
            // IsLoading must be back to false once the command has finished.
            Assert.False(getStarted.IsLoading);
        }

        // J3: going through both walkthrough slides finishes the onboarding and leaves only the authorization hub.
        [Fact]
        public async Task J3_TheWalkthroughEndsOnTheAuthorizationHubAndIsNotShownAgain()
        {
            var walkthrough = new WalkthroughViewModel(false);
            await StartOnAsync(walkthrough);
            // The test selects the first slide and reports the change by running
            // CurrentItemChangedCommand itself, and it does so again after each Next.
            walkthrough.CurrentItem = walkthrough.FeaturesList[0];
            walkthrough.CurrentItemChangedCommand.Execute(walkthrough.CurrentItem);

            await RunAsync(walkthrough.NextCommand);
            walkthrough.CurrentItemChangedCommand.Execute(walkthrough.CurrentItem);
            // One Next from slide 0 lands on index 1, the last of the two slides, while onboarding
            // is not yet marked as finished.
            Assert.Equal(1, walkthrough.SelectedIndex);
            Assert.True(walkthrough.IsLastView);
            Assert.False(Resolve<ISharedPreferences>().OnboardingWalkthroughFinished);

            // Next on the last slide finishes the onboarding and leaves the walkthrough.
            await RunAsync(walkthrough.NextCommand);

            // The walkthrough's page leaves the stack on the main thread: read the stack there once it has settled.
            var navigation = ((Xamarin.Forms.NavigationPage)Xamarin.Forms.Application.Current.MainPage).Navigation;
            var stack = await Xamarin.Forms.Device.InvokeOnMainThreadAsync(() => navigation.NavigationStack.ToList());
            // Polls up to 50 times at 100 ms, about five seconds in all, until only one page
            // remains; the assertion below then reports whatever is left.
            for (var i = 0; i < 50 && stack.Count > 1; i++)
            {
                await Task.Delay(100);
                stack = await Xamarin.Forms.Device.InvokeOnMainThreadAsync(() => navigation.NavigationStack.ToList());
            }
            Assert.IsType<MainAuthorizationViewModel>(Assert.Single(stack).BindingContext);
            Assert.True(Resolve<ISharedPreferences>().OnboardingWalkthroughFinished);
        }

        // J4: the authorization hub opens the sign-in and sign-up forms on top of itself.
        [Fact]
        public async Task J4_TheHubOpensSignInAndSignUp()
        {
            var hub = new MainAuthorizationViewModel();
            await StartOnAsync(hub);
            // This one stack object is read again after each command, so the test relies on it
            // reflecting later pushes and pops.
            var stack = ((Xamarin.Forms.NavigationPage)Xamarin.Forms.Application.Current.MainPage).Navigation.NavigationStack;

            await RunAsync(hub.OpenSignInPageCommand);
            Assert.IsType<LoginViewModel>(stack.Last().BindingContext);

            // Going back pops the sign-in page without animation, leaving the hub on top.
            await Resolve<INavigationService>().NavigateBackAsync(null, false);
            Assert.Same(hub, stack.Last().BindingContext);

            await RunAsync(hub.OpenSignUpPageCommand);
            Assert.IsType<SignUpViewModel>(stack.Last().BindingContext);
            // Two pages, the hub and sign-up, show that the sign-in page was popped rather than
            // left underneath.
            Assert.Equal(2, stack.Count);
        }

        // J5: from a fresh install's "Sign in", a wrong password shows the "wrong credentials" popup and a warning and
        // signs nobody in; the right one signs the e-mail in (lower-cased) and brings the main shell to the front.
        [Fact]
        public async Task J5_SignInRefusesAWrongPasswordAndOpensTheMainShellForTheRightOne()
        {
            var email = NewEmail();
            Assert.True((await Resolve<IAuthorizationService>().SignUpAsync(email, PASSWORD, PASSWORD, "", "NA")).Success);
            // The account exists on the server, but clearing the local user data makes the
            // launched app begin at the first-launch screen.
            Resolve<IAuthorizationService>().ClearCurrentUserData();
            using var app = new LaunchedApp();
            await LaunchedApp.TapAsync((await LaunchedApp.WaitForPageAsync<GetStartedViewModel>()).OpenLoginCommand);
            var login = await LaunchedApp.WaitForPageAsync<LoginViewModel>();
            // The fields are set on the main thread. The e-mail is given surrounding spaces and
            // upper case, and the password an extra character that makes it wrong.
            await LaunchedApp.OnMainThreadAsync(() =>
            {
                login.Login.Value = " " + email.ToUpperInvariant() + " ";
                login.Password.Value = PASSWORD + "x";
            });

            // The tap keeps running while the test finds and closes the error popup, and is
            // awaited afterwards.
            var tap = LaunchedApp.TapAsync(login.EmailLoginCommand);

            var popup = await LaunchedApp.WaitForAsync(() => LaunchedApp.ShownElements().Select(e => e.BindingContext).OfType<AnimationPopupViewModel>().FirstOrDefault(), "the error popup");
            Assert.Contains(AppResources.LoginWrongCredentialsError, popup.Text);
            await LaunchedApp.TapAsync(popup.CloseCommand, PopupResult.Close);
            await tap;
            // A refused sign-in leaves a warning, marks the form as invalid and stores no session.
            Assert.False(string.IsNullOrEmpty(login.WarningMessage));
            Assert.False(login.IsLoginFormValid);
            Assert.False(await Resolve<IAuthorizationService>().CheckIsUserLoggedInAsync());

            await LaunchedApp.OnMainThreadAsync(() => login.Password.Value = PASSWORD);
            // With the right password, the same typed e-mail, spaces and upper case included, must
            // sign in.
            await LaunchedApp.TapAsync(login.EmailLoginCommand);

            // For example, " JOB.ABC…@MAIL.EXAMPLE " as typed must come back as the lower-case
            // address NewEmail produced.
            Assert.Equal(email, (await MainShellProfileAsync()).Email);
            Assert.True(Resolve<ISharedPreferences>().OnboardingWalkthroughFinished);
        }

        // J6: each provider's sign-in (Facebook's and Google's SDKs, Apple's web flow and code exchange) completes
        // with the account its service hands over and opens the main shell signed in to that account.
        [Theory]
        [InlineData(SocialAuthType.Facebook)]
        [InlineData(SocialAuthType.Google)]
        [InlineData(SocialAuthType.Apple)]
        public async Task J6_SocialSignInFromTheHubOpensTheMainShellAsThatAccount(SocialAuthType provider)
        {
            var email = NewEmail();
            // The random id serves as the provider's user id, and for Apple also as the
            // authorization code.
            var uid = Guid.NewGuid().ToString("N");
            using var app = new LaunchedApp();
            var hub = await WalkToTheHubAsync();
            // Each branch prepares the chosen provider with this id and e-mail before the hub's
            // social login is tapped.
            if (provider == SocialAuthType.Facebook)
            {
                Xamarin.Facebook.Login.LoginManager.SignInWith(new Xamarin.Facebook.AccessToken("facebook-token", uid, new Dictionary<string, string> { ["email"] = email }));
            }
            else if (provider == SocialAuthType.Google)
            {
                Android.Gms.Auth.Api.SignIn.GoogleSignIn.SignInWith(new Android.Gms.Auth.Api.SignIn.GoogleSignInAccount(uid, "google-token", "Gus", "Gle", email, "Gus Gle"));
            }
            else
            {
                using var client = new HttpClient();
                // The server's test endpoint first learns the Apple code and e-mail; then the
                // OAuth presenter is given the server's apple_login address, which carries the
                // same code.
                var code = new StringContent("{\"provider\":\"apple\",\"code\":\"" + uid + "\",\"email\":\"" + email + "\"}", System.Text.Encoding.UTF8, "application/json");
                (await client.PostAsync(_serverUrl + "/test/oauth/codes", code)).EnsureSuccessStatusCode();
                Xamarin.Auth.Presenters.OAuthLoginPresenter.SignInWith(new Uri(_serverUrl + "/api/v2/sessions/apple_login?code=" + uid));
            }

            // The provider value is the command parameter that chooses which sign-in runs.
            await LaunchedApp.TapAsync(hub.SocialLoginCommand, provider);

            Assert.Equal(email, (await MainShellProfileAsync()).Email);
        }

        // J7: sign-up from the hub with an e-mail and a gender creates that account and opens the main shell signed in to it.
        [Fact]
        public async Task J7_SignUpFromTheHubCreatesTheAccountAndOpensTheMainShell()
        {
            var email = NewEmail();
            using var app = new LaunchedApp();
            await LaunchedApp.TapAsync((await WalkToTheHubAsync()).OpenSignUpPageCommand);
            var signUp = await LaunchedApp.WaitForPageAsync<SignUpViewModel>();
            // The fields are set on the main thread, and the gender through the same command a tap
            // would run.
            await LaunchedApp.OnMainThreadAsync(() =>
            {
                signUp.SelectGenderCommand.Execute("Female");
                signUp.Login.Value = email;
                signUp.Password.Value = PASSWORD;
                signUp.ConfirmedPassword.Value = PASSWORD;
            });

            await LaunchedApp.TapAsync(signUp.TryToCreateAccountCommand);

            var profile = await MainShellProfileAsync();
            Assert.Equal(email, profile.Email);
            Assert.Equal("Female", profile.Gender);
        }

        // J8: "Continue as guest", then "No thanks" in its popup, signs a new guest in and opens the main shell.
        [Fact]
        public async Task J8_ContinueAsGuestOpensTheMainShellAsAGuest()
        {
            using var app = new LaunchedApp();
            var hub = await WalkToTheHubAsync();
            // As in J5, the tap keeps running until the popup it opens has been closed.
            var tap = LaunchedApp.TapAsync(hub.ContinueAsGuestCommand);
            var popup = await LaunchedApp.WaitForAsync(() => LaunchedApp.ShownElements().Select(e => e.BindingContext).OfType<ContinueAsGuestPopupViewModel>().FirstOrDefault(), "the guest popup");

            // Closing with Cancel lets the pending tap go on and sign a guest in.
            await LaunchedApp.TapAsync(popup.CloseCommand, PopupResult.Cancel);
            await tap;

            Assert.True((await MainShellProfileAsync()).Guest);
        }

        // J9: a guest turns into an email account; the server then signs that email in as the same user.
        [Fact]
        public async Task J9_AGuestConvertedToAnEmailAccountSignsInWithItAsTheSameUser()
        {
            var authorization = Resolve<IAuthorizationService>();
            // The guest's user id is what the e-mail sign-ins below must keep.
            var guest = await authorization.SignUpAsGuestAsync();
            Assert.True(guest.Success, guest.ErrorMessage);
            var email = NewEmail();

            var converted = await authorization.ConvertFromGuestEmailAsync(email, PASSWORD, PASSWORD, "", "NA");
            Assert.True(converted.Success, converted.ErrorMessage);

            authorization.ClearCurrentUserData();
            var login = await authorization.LoginEmailAsync(email, PASSWORD);
            Assert.True(login.Success, login.ErrorMessage);
            // An equal UserId shows that the guest account was converted, not that a new account
            // was created.
            Assert.Equal(guest.Data.UserId, login.Data.UserId);

            // A later guest merged into the account by signing in with its email stays signed in as it.
            authorization.ClearCurrentUserData();
            AnalyticServiceInitializer.Initialize(Android.App.Application.Context);
            // A second guest is signed in, and the login form is set to merge that guest into the
            // e-mail account.
            var merge = new LoginViewModel { GuestUserId = (await authorization.SignUpAsGuestAsync()).Data.UserId, IsMerge = true };
            await StartOnAsync(merge);
            merge.Login.Value = email;
            merge.Password.Value = PASSWORD;

            await RunAsync(merge.EmailLoginCommand);

            Assert.True(await authorization.CheckIsUserLoggedInAsync());
            // After the merge, the stored user is the converted account, with the first guest's
            // id, not the second guest's.
            Assert.Equal(guest.Data.UserId, Resolve<ISharedPreferences>().UserId);
        }

        // J10 + J11: the reset request mails a token; resetting with it makes the new password the one that signs in.
        [Fact]
        public async Task J10_J11_AMailedResetTokenSetsTheNewPassword()
        {
            var authorization = Resolve<IAuthorizationService>();
            var email = NewEmail();
            Assert.True((await authorization.SignUpAsync(email, PASSWORD, PASSWORD, "", "NA")).Success);
            authorization.ClearCurrentUserData();

            // The server places the reset mail, token included, in its test outbox, where
            // MailedTokenAsync reads it.
            var request = await Resolve<IUserProfileManager>().ResetPasswordAsync(email);
            Assert.True(request.Success, request.ErrorMessage);
            var token = await MailedTokenAsync(email);

            // The same new password is passed as both the password and its confirmation.
            var (isReset, message) = await authorization.ResetPasswordAsync("new-secret-456", "new-secret-456", token);
            Assert.True(isReset, message);

            authorization.ClearCurrentUserData();
            // The old password must now fail and the new one must succeed.
            Assert.False((await authorization.LoginEmailAsync(email, PASSWORD)).Success);
            Assert.True((await authorization.LoginEmailAsync(email, "new-secret-456")).Success);
        }

        // J12: logging out forgets the session and the cached profile; the next start goes to the authorization hub.
        [Fact]
        public async Task J12_LogOutForgetsTheSessionAndTheProfile()
        {
            Assert.True((await Resolve<IAuthorizationService>().SignUpAsync(NewEmail(), PASSWORD, PASSWORD, "", "NA")).Success);
            // Loading the profile with forceReload fills the cached profile that the logout must
            // then clear.
            Assert.NotNull(await Resolve<IUserProfileManager>().GetUserProfileAsync(forceReload: true));
            // MainActivity starts the analytics before the app runs.
            AnalyticServiceInitializer.Initialize(Android.App.Application.Context);

            // This call with true is the step expected to clear the token, the cached profile and
            // the signed-in state.
            await Resolve<MainViewModel>().InvalidateCurrentUserPropertiesAsync(true);

            var preferences = Resolve<ISharedPreferences>();
            Assert.Null(preferences.AuthToken);
            Assert.Null(preferences.UserProfile);
            Assert.False(await Resolve<IAuthorizationService>().CheckIsUserLoggedInAsync());
        }

        // J13: pulling the home dashboard to refresh fills the store carousels and the coupons from the server.
        [Fact]
        public async Task J13_RefreshingHomeShowsTheStoresAndCoupons()
        {
            Assert.True((await Resolve<IAuthorizationService>().SignUpAsGuestAsync()).Success);
            var profile = (await Resolve<ProfileAPIService>().GetUserProfileAsync()).Data;
            profile.FirstName = "Bars";
            // The guest's first name becomes "Bars", which the welcome title must end with.
            Assert.True((await Resolve<ProfileAPIService>().UpdateUserProfileAsync(profile)).Success);
            // The retailers are synced before the refresh runs.
            await Resolve<RetailerService>().LoadAvailableRetailersAsync();
            var home = new HomeTabViewModel();

            await RunAsync(home.RefreshItemsCommand);

            Assert.True(home.IsFeaturedRetailersVisible && home.IsTrendingRetailersVisible && home.IsCashbackRetailersVisible);
            Assert.True(home.IsLovingRetailersVisible && home.IsNewRetailersVisible);
            Assert.False(string.IsNullOrEmpty(home.FeaturedName));
            Assert.True(home.IsNewSalesVisible);
            Assert.True(home.IsPopularCouponsVisible);
            // A user who never saved an item gets the "how to" videos and no last-saved row.
            Assert.True(home.IsGetStartedVideosVisible);
            Assert.False(home.IsLastSavedTagsVisible);
            Assert.False(home.IsRefreshing);
            // The greeting word depends on the time of day, so the pattern accepts all three; the
            // name comes from the profile set above.
            Assert.Matches("^Good (morning|afternoon|evening), Bars$", home.WelcomeTitle);
        }

        // J14: the catalogue sync stores the server's retailers locally.
        [Fact]
        public async Task J14_TheRetailerSyncKeepsTheCatalogueLocally()
        {
            Assert.True((await Resolve<IAuthorizationService>().SignUpAsGuestAsync()).Success);
            var retailers = Resolve<RetailerService>();

            await retailers.LoadAvailableRetailersAsync();

            // Takes the first page of 20 retailers; each one must be stored locally with the same
            // id and name, and must also appear in AvailableRetailers.
            var page = await retailers.GetRetailersAsync(1, 20);
            Assert.NotEmpty(page.Data);
            Assert.False(retailers.IsRetailersLoading);
            var stored = await Resolve<IRetailersRepository>().GetAllAsync();
            foreach (var retailer in page.Data)
            {
                Assert.Contains(stored, r => r.Id == retailer.Id && r.Name == retailer.Name);
                Assert.Contains(retailers.AvailableRetailers, r => r.Id == retailer.Id);
            }
        }

        // J14b: the sync asks for the stores changed since its last run at that very time, also where the clock is
        // half an hour off the hour.
        [Fact]
        public async Task J14b_TheSyncAsksForChangesSinceTheLastRunInAHalfHourTimeZone()
        {
            // TZ is set for the process and the cached zone data is cleared, so TimeZoneInfo.Local
            // reads the new zone; the finally block restores both even if the test fails.
            var zone = Environment.GetEnvironmentVariable("TZ");
            Environment.SetEnvironmentVariable("TZ", "Asia/Kolkata");
            TimeZoneInfo.ClearCachedData();
            try
            {
                // DispatchProxy builds an IWebClient whose every call lands in
                // RecordingWebClient.Invoke, so no request goes out.
                var client = DispatchProxy.Create<IWebClient, RecordingWebClient>();
                // 10:00 local time in Asia/Kolkata (UTC+05:30) is 04:30 UTC, and the timestamp
                // sent must convert to exactly that.
                var lastRun = new DateTime(2026, 12, 17, 10, 0, 0, DateTimeKind.Local);

                await new RetailerAPIService(client).GetRetailersDifferenceAsync(lastRun);

                // The query string of the recorded address is parsed, and its timestamp is read
                // back as UTC.
                var query = HttpUtility.ParseQueryString(((RecordingWebClient)(object)client).RequestUri.Split('?')[1]);
                Assert.Equal(new DateTime(2026, 12, 17, 4, 30, 0, DateTimeKind.Utc), DateTimeOffset.Parse(query["timestamp"], CultureInfo.InvariantCulture).UtcDateTime);
            }
            finally
            {
                Environment.SetEnvironmentVariable("TZ", zone);
                TimeZoneInfo.ClearCachedData();
            }
        }

        // J15: store search lists the synced stores whose names hold the typed text, in any case.
        [Fact]
        public async Task J15_StoreSearchListsTheSyncedStoresMatchingTheText()
        {
            Assert.True((await Resolve<IAuthorizationService>().SignUpAsGuestAsync()).Success);
            var retailers = Resolve<RetailerService>();
            await retailers.LoadAvailableRetailersAsync();
            var name = retailers.AvailableRetailers.First().Name;
            // For a first retailer named "Retailo", Substring(1, 4) gives "etai", so the search
            // text is "ETAI". This exercises a match in the middle of the name and in a different
            // case.
            var text = name.Substring(1, Math.Min(4, name.Length - 1)).ToUpperInvariant();
            // The expected names are every synced retailer whose lower-cased name contains the
            // lower-cased text, sorted for comparison.
            var expected = retailers.AvailableRetailers.Where(r => r.Name.ToLowerInvariant().Contains(text.ToLowerInvariant())).Select(r => r.Name).OrderBy(n => n).ToList();

            await Xamarin.Forms.Device.InvokeOnMainThreadAsync(() => new Dralevik.Mobile.App()).WaitAsync(TimeSpan.FromSeconds(30));
            var search = await Xamarin.Forms.Device.InvokeOnMainThreadAsync(() => new SearchContentView()).WaitAsync(TimeSpan.FromSeconds(30));
            // The search runs on the main thread, and its results arrive later, so the list's
            // ItemsSource is polled below.
            await Xamarin.Forms.Device.InvokeOnMainThreadAsync(() => search.UpdateResult(text, false)).WaitAsync(TimeSpan.FromSeconds(30));

            var list = search.Children.OfType<Xamarin.Forms.ListView>().First();
            var deadline = DateTime.UtcNow.AddSeconds(20);
            // Polls every 50 ms until the list has an ItemsSource, failing after 20 seconds.
            while (list.ItemsSource == null)
            {
                Assert.True(DateTime.UtcNow < deadline, "no search result was shown");
                await Task.Delay(50);
            }

            // ItemsSource holds groups, each an enumerable of retailer view models. The groups are
            // flattened and the names sorted, so neither grouping nor order affects the
            // comparison.
            var shown = list.ItemsSource.Cast<IEnumerable<SimpleRetailerViewModel>>().SelectMany(g => g).Select(r => r.Name).OrderBy(n => n).ToList();
            Assert.NotEmpty(shown);
            Assert.Equal(expected, shown);
        }

        // J32: a karma:// link starts the app on the page it names, once the main shell has loaded.
        [Fact]
        public async Task J32_AKarmaLinkOpensThePageItNames()
        {
            var email = NewEmail();
            Assert.True((await Resolve<IAuthorizationService>().SignUpAsync(email, PASSWORD, PASSWORD, "", "NA")).Success);

            // The app is launched with the link as its --view argument.
            using var app = new LaunchedApp("--view", "karma://profile/personal-info");

            var personalInfo = await LaunchedApp.WaitForPageAsync<PersonalInfoViewModel>();
            // UserEmail is polled, because the page may fill it in after it appears.
            Assert.Equal(email, await LaunchedApp.WaitForAsync(() => personalInfo.UserEmail, "the user's e-mail"));
        }

        /// <summary>A fresh install's way to the authorization hub: "Get started", then both walkthrough slides.</summary>
        private static async Task<MainAuthorizationViewModel> WalkToTheHubAsync()
        {
            await LaunchedApp.TapAsync((await LaunchedApp.WaitForPageAsync<GetStartedViewModel>()).GetStartedCommand);
            var walkthrough = await LaunchedApp.WaitForPageAsync<WalkthroughViewModel>();
            // A copy of the slide list is iterated, so a change to FeaturesList during the taps
            // cannot break the loop; each slide is selected and reported on the main thread before
            // Next is tapped.
            foreach (var slide in walkthrough.FeaturesList.ToList())
            {
                await LaunchedApp.OnMainThreadAsync(() =>
                {
                    walkthrough.CurrentItem = slide;
                    walkthrough.CurrentItemChangedCommand.Execute(slide);
                });
                await LaunchedApp.TapAsync(walkthrough.NextCommand);
            }

            return await LaunchedApp.WaitForPageAsync<MainAuthorizationViewModel>();
        }

        /// <summary>The profile of the user signed in, once the main shell is in front and has loaded.</summary>
        private static async Task<UserProfileModel> MainShellProfileAsync()
        {
            await LaunchedApp.WaitForPageAsync<MainViewModel>();
            await LaunchedApp.WaitUntilSettledAsync();
            // forceReload fetches the profile from the server, so the result shows what the
            // account really holds.
            return await Resolve<IUserProfileManager>().GetUserProfileAsync(forceReload: true);
        }

        private static async Task RunAsync(System.Windows.Input.ICommand command)
        {
            // The command must implement IAsyncCommand, or the cast throws InvalidCastException.
            var run = ((IAsyncCommand)command).ExecuteAsync();
            // WhenAny returns whichever task finishes first, and the assertion fails if that is
            // the 20-second delay. Awaiting run afterwards rethrows any exception the command
            // raised.
            Assert.Same(run, await Task.WhenAny(run, Task.Delay(TimeSpan.FromSeconds(20))));
            await run;
        }

        private async Task<string> MailedTokenAsync(string email)
        {
            using var client = new HttpClient();
            // Queries the outbox for this address, escaped because it contains "@".
            var json = await client.GetStringAsync(_serverUrl.TrimEnd('/') + "/test/outbox?to=" + Uri.EscapeDataString(email));
            using var document = JsonDocument.Parse(json);
            // The last mail in the array is taken as the one the reset request just sent; an empty
            // array throws.
            var mail = document.RootElement.EnumerateArray().Last();
            // The token property is matched in any letter case; a mail without one throws.
            return mail.EnumerateObject().First(p => string.Equals(p.Name, "token", StringComparison.OrdinalIgnoreCase)).Value.GetString();
        }

        public void Dispose() => _environment.Dispose();

        /// <summary>A web client that keeps the address asked for and answers nothing.</summary>
        public class RecordingWebClient : DispatchProxy
        {
            public string RequestUri { get; private set; }

            protected override object Invoke(MethodInfo targetMethod, object[] args)
            {
                // Every IWebClient method called through this proxy must take the address as its
                // first argument, as a string.
                RequestUri = (string)args[0];
                // The return type must be a Task<T>. T is read from it and
                // Task.FromResult<T>(null) is returned, so the caller gets a completed task with a
                // null result.
                var result = targetMethod.ReturnType.GetGenericArguments()[0];
                return typeof(Task).GetMethod(nameof(Task.FromResult)).MakeGenericMethod(result).Invoke(null, new object[] { null });
            }
        }
    }
}
