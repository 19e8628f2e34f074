using Dralevik.Mobile.Attributes;
using Xamarin.Forms;

namespace Dralevik.Mobile.Tabs
{
    /// <summary>
    /// The tab showing the user's wallet
    /// </summary>
    [ScreenName("wallet")]
    public partial class WalletTab : ScrollableTab
    {
        public WalletTab()
        {
            InitializeComponent();

            // Configure ideal spacing for this view's content
            MainContainer.Padding = new Thickness(
                20.0,
                0.0,
                20.0,
                BottomSpacing);

            MainScrollView.Scrolled += OnMainScrollViewScrolled;
        }

        /// <summary>
        /// Allows the content to be scrolled back to the top once the user has scrolled
        /// </summary>
        private void OnMainScrollViewScrolled(object sender, ScrolledEventArgs e)
        {
            CanScrollContentToTop = true;
        }

        protected override void ScrollContentToTop() => MainScrollView.ScrollToAsync(0, 0, true);
    }
}
