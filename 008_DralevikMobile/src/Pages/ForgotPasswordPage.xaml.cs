/*
 * Forgot-password screen page that builds its XAML layout when constructed and moves focus to the
 * ForgotPassword element whenever it appears.
 */
using Dralevik.Mobile.Attributes;

namespace Dralevik.Mobile.Pages
{
    [ScreenName("forgot_password")]
    public partial class ForgotPasswordPage : BaseContentPage
    {
        public ForgotPasswordPage() : base(Enums.RuntimeContext.Application, Enums.SaveAreaType.AllSides)
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // This runs on every appearance, not just the first, so focus returns here when the
            // user navigates back.
            ForgotPassword.Focus();
        }
    }
}
