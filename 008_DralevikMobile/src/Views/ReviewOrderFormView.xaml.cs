using Xamarin.Forms;

namespace Dralevik.Mobile.Views
{
    /// <summary>
    /// The order summary shared by the review order page and its native sheet twin: the item,
    /// shipping address, card, delivery, totals and the buy button. Its binding context is a
    /// BaseReviewOrderViewModel.
    /// </summary>
    public partial class ReviewOrderFormView : ContentView
    {
        /// <summary>
        /// Extra bottom space under the buy button on devices with a home indicator.
        /// </summary>
        private const double X_FAMILY_BOTTOM_PADDING = 34;

        public ReviewOrderFormView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Takes the host's resources so the native sheet, which has no application styles of its
        /// own, resolves the same style keys.
        /// </summary>
        public ReviewOrderFormView(ResourceDictionary resources)
        {
            Resources = resources;
            InitializeComponent();
        }

        /// <summary>
        /// The item image takes a quarter of the screen width, at most 120.
        /// </summary>
        public void SetViewForPortraitOrientation(Size screenSize, bool isXFamily)
        {
            var imageSize = System.Math.Min(screenSize.Width / 4, 120);
            ProductImage.WidthRequest = imageSize;
            ProductImage.HeightRequest = imageSize;

            BuyContainer.Padding = new Thickness(20, 10, 20, isXFamily ? X_FAMILY_BOTTOM_PADDING : 20);
        }

        /// <summary>
        /// In landscape the home indicator sits at the side, so only the usual bottom space stays.
        /// </summary>
        public void SetViewForLandscapeOrientation(bool isXFamily)
        {
            ProductImage.WidthRequest = 80;
            ProductImage.HeightRequest = 80;

            BuyContainer.Padding = new Thickness(isXFamily ? 44 : 20, 10, isXFamily ? 44 : 20, 20);
        }
    }
}
