/*
 * Xamarin.Forms page code-behind, tagged with the screen name reset_password, that builds its
 * compiled XAML and exposes its binding context as a reset-password view model.
 */
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.ViewModels;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Pages
{
    [ScreenName("reset_password")]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ResetPasswordPage : BaseContentPage
    {
        /// <summary>
        /// Yields null, without throwing, while BindingContext is unset or holds an object of
        /// another type.
        /// </summary>
        public ResetPasswordViewModel ViewModel => BindingContext as ResetPasswordViewModel;

        public ResetPasswordPage()
            : base(RuntimeContext.Application, SaveAreaType.AllSides)
        {
            // Builds the controls declared in the XAML; named elements stay null until this call
            // runs.
            InitializeComponent();
        }
    }
}
