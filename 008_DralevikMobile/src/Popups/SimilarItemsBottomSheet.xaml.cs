/*
 * Popup whose result defaults to PopupResult.None; after loading its XAML, it puts empty spacers
 * before and after its collection list.
 */
using Xamarin.Forms;

using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Popups.Base;

namespace Dralevik.Mobile.Popups
{
    [ScreenName("similar_items")]
    public partial class SimilarItemsBottomSheet : BasePopup<PopupResult>
    {
        public SimilarItemsBottomSheet ()
            : base (PopupResult.None, new BottomPopupStrategy (DeviceExtensions.OnDevice (0.45, 0.47)), 10)
        {
            // Must run first, because SimilarCollectionView exists only once the XAML is loaded.
            InitializeComponent ();

            // Matching 20-wide boxes as footer and header pad both ends of the list.
            SimilarCollectionView.CollectionView.Footer = new BoxView () { WidthRequest = 20 };
            SimilarCollectionView.CollectionView.Header = new BoxView () { WidthRequest = 20 };
        }
    }
}
