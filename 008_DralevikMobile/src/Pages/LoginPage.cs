/*
 * Runs the login screen: it focuses the user-name entry on each appearance and moves focus to the
 * password on completion. On one platform, a password change within 100 ms of a user-name change
 * is taken as autofill, and the password entry is then completed automatically.
 */
using System;
using System.Threading.Tasks;
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Xamarin.Forms;

namespace Dralevik.Mobile.Pages
{
    [ScreenName("login")]
    public partial class LoginPage : BaseContentPage
    {
        /// <summary>
        /// Stays DateTime.MinValue until the first user-name change, so the autofill check fails
        /// before then.
        /// </summary>
        private DateTime _emailLastChangedTime;

        public override bool TrackLockScreenState => true;

        public LoginPage() : base(RuntimeContext.Application, SaveAreaType.AllSides)
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            LoginEntry.Focus();
        }

        private void OnLoginUserNameCompleted(object sender, EventArgs e)
        {
            LoginPassword.Focus();
        }

        private void LoginEntry_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            DeviceExtensions.OnPlatform(new Action(() =>
            {
                _emailLastChangedTime = DateTime.Now;
            }), (Action)null);
        }

        private void LoginPassword_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            DeviceExtensions.OnPlatform(new Func<Task>(CheckPasswordAutofillAsync), (Func<Task>)null);
        }

        private async Task CheckPasswordAutofillAsync()
        {
            // Example: user name changed at t and password at t+40 ms gives 40 < 100, so it counts
            // as autofill.
            if ((DateTime.Now - _emailLastChangedTime).TotalMilliseconds < 100d)
            {
                await Task.Delay(500);
                // Raises the entry's completed action half a second later, as if the user had
                // submitted it.
                LoginPassword.SendCompleted();
            }
        }
    }
}
