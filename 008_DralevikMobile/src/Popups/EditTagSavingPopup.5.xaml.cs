using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Popups.Base;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Popups
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	[ScreenName("edit_item")]
	public partial class EditTagSavingPopup : BasePopup<PopupResult>
	{
	}
}
