/*
 * Shows a loading bottom popup whose result starts as None, with its layout coming entirely from
 * XAML.
 */
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Popups.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Popups.Tormetor
{
	[ScreenName("snrt_loading")]
	public partial class SnrtLoadingBottomSheet : BasePopup<PopupResult>
	{
		public SnrtLoadingBottomSheet()
			: base(PopupResult.None, new BottomPopupStrategy(0.8), 10)
		{
			InitializeComponent();
		}
	}
}
