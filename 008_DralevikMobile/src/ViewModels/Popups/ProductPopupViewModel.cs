/*
 * Popup model that only carries the tag view model it displays.
 */
using Dralevik.Mobile.ViewModels.Items;

namespace Dralevik.Mobile.ViewModels.Popups
{
	public class ProductPopupViewModel : BasePopupViewModel<Enums.PopupResult>
	{
		public TagViewModel TagViewModel { get; set; }
	}
}
