/*
 * Defines the reviews screen as a compiled XAML page that passes the application context and a
 * top-only safe area setting to its base page.
 */
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Enums;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ScreenName("reviews")]
    public partial class ReviewsPage : BaseContentPage
    {
        public ReviewsPage() : base(RuntimeContext.Application, SaveAreaType.JustTop)
        {
            // Builds the controls declared in this page's XAML, so named elements are null until
            // this call runs.
            InitializeComponent();
        }
    }
}
