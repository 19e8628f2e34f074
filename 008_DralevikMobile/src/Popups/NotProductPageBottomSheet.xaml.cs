/*
 * Bottom-sheet popup for the "not_product" screen that starts with a None result and, on devices
 * with a bottom safe-area inset, enlarges its bottom spacing row.
 */
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Popups.Base;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DependencyService = Dralevik.Mobile.Services.DependencyService;

namespace Dralevik.Mobile.Popups
{
    [ScreenName("not_product")]
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class NotProductPageBottomSheet : BasePopup<PopupResult>
	{
		public NotProductPageBottomSheet () : base(PopupResult.None, new BottomPopupStrategy(0, 0), 10)
		{
			// Must run before the safe-area check, because BottomSpacingRow is created by the XAML
			// load.
			InitializeComponent();

			// A nonzero bottom inset sets the row height to 35; otherwise the height from the XAML
			// stays.
			if (DependencyService.Container.Resolve<IDeviceInfoService>().GetSafeArea().Bottom != 0)
			{
				BottomSpacingRow.Height = 35;
			}
		}
	}
}
