using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Popups.Base;
using Dralevik.Mobile.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Popups {
    [ScreenName("plus_pre_launch_thanks")]
    public partial class DralevikPlusThanksBottomSheet : BasePopup<PopupResult> {
        /// <summary>
        /// Opens from the bottom at 90% height and 70% width, with a 10 ms animation.
        /// </summary>
        public DralevikPlusThanksBottomSheet() : base(PopupResult.None,
                                                      new BottomPopupStrategy(popupHeightPercentage: 0.9,
                                                                              popupWidthPercentage: 0.7),
                                                      animationDurationMS: 10) {
            InitializeComponent();

            var currentPage = DependencyService.Container.Resolve<INavigationService>().CurrentPage;

            // Adds the current page's bottom padding to the row's fixed 26, so a page padded 34 at
            // the bottom gives a 60-unit row; it must run after InitializeComponent, which creates
            // BottomSpacingRow.
            BottomSpacingRow.Height = BottomSpacingRow.Height.Value + currentPage.Padding.Bottom;
            
        }
    }
}
