using Dralevik.Mobile.Attributes;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Tabs
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ScreenName("profile")]
    public partial class ProfileTab : ScrollableTab
    {
        public ProfileTab()
        {
            InitializeComponent();
        }

        protected override void ScrollContentToTop() => MainScroll.ScrollToAsync(0, 0, true);
    }
}
