/*
 * Runs the app's authorization service, resolved from the app's container, against the backend
 * replacement. It covers email sign-up, email login, login by stored tokens and clearing, and
 * after each step checks what the shared preferences hold. Each test uses a new email so runs
 * never collide on the server. The session checks go through two helpers: one for a kept session
 * and one for none. Being in the app-state collection keeps these tests from running in parallel
 * with others that share the container and data folder.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using Dralevik.Mobile.Interfaces;
using Xunit;
using AppDependencyService = Dralevik.Mobile.Services.DependencyService;

namespace Dralevik.Mobile.Tests.App
{
    /// <summary>
    /// The app's AuthorizationService, as the container builds it, against the backend replacement.
    /// </summary>
    [Collection(AppStateCollection.Name)]
    public class AuthorizationServiceTests : IDisposable
    {
        /// <summary>
        /// One password serves as both password and confirmation at sign-up and again at login; the
        /// wrong-password test appends "x" to it.
        /// </summary>
        private const string PASSWORD = "secret-123";

        private readonly AppTestEnvironment _environment;

        public AuthorizationServiceTests(BackendServerFixture server)
        {
            // Each test gets its own environment built around the fixture's backend URL, and
            // Dispose releases it after the test.
            _environment = new AppTestEnvironment(server.Url);
        }

        [Fact]
        public async Task SignUpAndLoginKeepTheSessionAndClearingForgetsIt()
        {
            var authorization = AppDependencyService.Container.Resolve<IAuthorizationService>();
            var preferences = AppDependencyService.Container.Resolve<ISharedPreferences>();
            // A GUID in "N" form is 32 hex digits with no hyphens, so every email is new and
            // sign-up never meets an address an earlier run registered.
            var email = "user." + Guid.NewGuid().ToString("N") + "@mail.example";

            var signUp = await authorization.SignUpAsync(email, PASSWORD, PASSWORD, "", "NA");
            Assert.True(signUp.Success, signUp.ErrorMessage);
            Assert.False(string.IsNullOrEmpty(signUp.Data.Token));
            // The stored session must equal the token, user token and id that sign-up returned,
            // plus the email that was typed.
            AssertSessionKept(preferences, signUp.Data.Token, signUp.Data.UserToken, signUp.Data.UserId, email);
            Assert.True(await authorization.CheckIsUserLoggedInAsync());

            // Clearing must wipe the preferences as well as the in-memory user, since the
            // logged-in check reads false straight after.
            authorization.ClearCurrentUserData();
            AssertNoSession(preferences);
            Assert.False(await authorization.CheckIsUserLoggedInAsync());

            var login = await authorization.LoginEmailAsync(email, PASSWORD);
            Assert.True(login.Success, login.ErrorMessage);
            // Login returns the sign-up's user id, so it reached the same account rather than a
            // new one.
            Assert.Equal(signUp.Data.UserId, login.Data.UserId);
            AssertSessionKept(preferences, login.Data.Token, login.Data.UserToken, signUp.Data.UserId, email);
            // The service keeps the very object that login returned as its current user, not a
            // copy.
            Assert.Same(login.Data, authorization.CurrentUser);

            // The session survives the app's next start: a new container reads the same preferences.
            AppDependencyService.Invalidate();
            // After Invalidate a new service is resolved, and it counts as logged in only from
            // what the preferences stored.
            var restarted = AppDependencyService.Container.Resolve<IAuthorizationService>();
            Assert.True(await restarted.CheckIsUserLoggedInAsync());
            restarted.ClearCurrentUserData();
            // Clearing through the restarted service empties both its current user and the
            // preferences read through the new container.
            Assert.Null(restarted.CurrentUser);
            AssertNoSession(AppDependencyService.Container.Resolve<ISharedPreferences>());
        }

        [Fact]
        public async Task AWrongPasswordFailsWithUnauthorizedAndKeepsNoSession()
        {
            var authorization = AppDependencyService.Container.Resolve<IAuthorizationService>();
            var preferences = AppDependencyService.Container.Resolve<ISharedPreferences>();
            var email = "user." + Guid.NewGuid().ToString("N") + "@mail.example";

            // Signing up and then clearing leaves an existing account with nothing stored, so the
            // failed login starts from no session.
            Assert.True((await authorization.SignUpAsync(email, PASSWORD, PASSWORD, "", "NA")).Success);
            authorization.ClearCurrentUserData();

            var login = await authorization.LoginEmailAsync(email, PASSWORD + "x");

            // LoginViewModel takes Success == false as a failed sign-in.
            Assert.False(login.Success);
            // The failure must carry 401 specifically, not just any unsuccessful status.
            Assert.Equal(HttpStatusCode.Unauthorized, login.StatusCode);
            Assert.Null(authorization.CurrentUser);
            AssertNoSession(preferences);
            Assert.False(await authorization.CheckIsUserLoggedInAsync());
        }

        [Fact]
        public async Task TheStoredTokensSignInAgainAtStartUpAndStaleOnesAnswerUnauthorized()
        {
            var authorization = AppDependencyService.Container.Resolve<IAuthorizationService>();
            var preferences = AppDependencyService.Container.Resolve<ISharedPreferences>();

            // A guest sign-up takes no email, so the helper compares against whatever email the
            // returned guest record holds.
            var guest = await authorization.SignUpAsGuestAsync();
            Assert.True(guest.Success, guest.ErrorMessage);
            AssertSessionKept(preferences, guest.Data.Token, guest.Data.UserToken, guest.Data.UserId, guest.Data.Email);

            // Both tokens are read back from the preferences and used to sign in, as at start-up.
            var restored = await authorization.LoginTokenAsync(preferences.AuthToken, preferences.UidToken);
            Assert.True(restored.Success, restored.ErrorMessage);
            Assert.Equal(guest.Data.UserId, restored.Data.UserId);
            Assert.Equal(guest.Data.UserId, preferences.UserId);

            // Start-up takes only a 401 as "signed out".
            var stale = await authorization.LoginTokenAsync(preferences.AuthToken + "x", preferences.UidToken);
            // Only the auth token is altered, by appending "x", while the uid token stays valid.
            Assert.False(stale.Success);
            Assert.Equal(HttpStatusCode.Unauthorized, stale.StatusCode);
        }

        /// <summary>
        /// Beyond matching the four stored values, this helper demands a non-empty uid token and a
        /// positive user id, so empty input matching empty storage cannot pass.
        /// </summary>
        private static void AssertSessionKept(ISharedPreferences preferences, string token, string userToken, int userId, string email)
        {
            Assert.Equal(token, preferences.AuthToken);
            Assert.Equal(userToken, preferences.UidToken);
            Assert.False(string.IsNullOrEmpty(preferences.UidToken));
            Assert.Equal(userId, preferences.UserId);
            Assert.True(userId > 0);
            Assert.Equal(email, preferences.UserEmail);
        }

        /// <summary>
        /// The no-session state is null for the three strings and -1, not 0, for the user id.
        /// </summary>
        private static void AssertNoSession(ISharedPreferences preferences)
        {
            Assert.Null(preferences.AuthToken);
            Assert.Null(preferences.UidToken);
            Assert.Equal(-1, preferences.UserId);
            Assert.Null(preferences.UserEmail);
        }

        public void Dispose() => _environment.Dispose();
    }
}
