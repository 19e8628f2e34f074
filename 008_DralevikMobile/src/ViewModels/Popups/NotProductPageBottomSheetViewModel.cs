/*
 * Bottom sheet model with no state of its own beyond the base popup.
 */
using Dralevik.Mobile.Enums;

namespace Dralevik.Mobile.ViewModels.Popups
{
	public class NotProductPageBottomSheetViewModel : BasePopupViewModel<PopupResult>
	{
    }
}
