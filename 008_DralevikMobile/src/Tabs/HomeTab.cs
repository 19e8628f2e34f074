/*
 * Home tab page, marked with screen name "home", whose XAML is compiled at build time.
 */
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.ViewModels.Tabs;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Tabs
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ScreenName("home")]
    public partial class HomeTab
    {
        public HomeTab(HomeTabViewModel viewModel)
            : base(viewModel)
        {
            // Builds the XAML-declared controls; the base constructor has already received the
            // view model.
            InitializeComponent();
        }
    }
}
