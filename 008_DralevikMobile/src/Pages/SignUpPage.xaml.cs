/*
 * Drives a sign-up page whose handlers move focus from the login element to the password element
 * and then to the confirm element. Each time the page appears, it resolves the device-info service
 * from the custom container to colour the status bar, then focuses the login element.
 */
using System;
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Interfaces.Services;
using Xamarin.Forms;
using DependencyService = Dralevik.Mobile.Services.DependencyService;

namespace Dralevik.Mobile.Pages
{
    [ScreenName(value: "sign_up")]
    public partial class SignUpPage : BaseContentPage
    {
        public override bool TrackLockScreenState => true;

        public SignUpPage() : base(context: RuntimeContext.Application, saveAreaType: SaveAreaType.AllSides)
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            DependencyService.Container.Resolve<IDeviceInfoService>().SetStatusBarColor(Color.FromHex("#f9f9f9"), true);
            SignUpLogin.Focus();
        }

        void OnSignUpLoginCompleted(object sender, EventArgs e)
        {
            SignUpPassword.Focus();
        }

        void OnSignUpPasswordCompleted(object sender, EventArgs e)
        {
            SignUpConfirm.Focus();
        }
    }
}
