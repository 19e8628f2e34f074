/*
 * Builds the sign-up page's XAML-defined UI, reporting any load failure to App Center instead of
 * throwing from the constructor.
 */
using System;
using Microsoft.AppCenter.Crashes;
using Dralevik.Mobile.Attributes;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Pages
{
    [ScreenName("sign_up")]
    public partial class SignUpPage : BaseContentPage
    {
        public SignUpPage()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception e)
            {
                // The error is swallowed after reporting, so the page still gets created, possibly
                // without its controls.
                Crashes.TrackError(e);
            }
        }
    }
}
