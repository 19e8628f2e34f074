using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Popups.Base;
using Dralevik.Mobile.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DependencyService = Dralevik.Mobile.Services.DependencyService;

namespace Dralevik.Mobile.Popups {
    [ScreenName("plus_pre_launch_thanks")]
    public partial class DralevikPlusThanksBottomSheet : BasePopup<PopupResult> {
        /// <summary>
        /// Opens from the bottom at 90% of a short screen's height and 70% of a tall one's, with
        /// corners of radius 10.
        /// </summary>
        public DralevikPlusThanksBottomSheet() : base(PopupResult.None,
                                                      new BottomPopupStrategy(0.9, 0.7),
                                                      10) {
            InitializeComponent();

            var currentPage = DependencyService.Container.Resolve<INavigationService>().CurrentPage;

            // Adds the current page's bottom padding to the row's fixed 26, so a page padded 34 at
            // the bottom gives a 60-unit row; it must run after InitializeComponent, which creates
            // BottomSpacingRow.
            BottomSpacingRow.Height = BottomSpacingRow.Height.Value + currentPage.Padding.Bottom;
            
        }
    }
}
