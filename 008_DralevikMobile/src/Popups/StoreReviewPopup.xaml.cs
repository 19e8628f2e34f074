/*
 * Popup screen registered under the "store_review" screen name whose result type is PopupResult.
 */
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Popups.Base;

namespace Dralevik.Mobile.Popups
{
    [ScreenName("store_review")]
    public partial class StoreReviewPopup : BasePopup<PopupResult>
    {
        /// <summary>
        /// Passes PopupResult.None to the base constructor, along with null and 10.
        /// </summary>
        public StoreReviewPopup() : base(PopupResult.None, null, 10)
        {
            // Builds the controls declared in the paired XAML markup.
            InitializeComponent();
        }
    }
}
