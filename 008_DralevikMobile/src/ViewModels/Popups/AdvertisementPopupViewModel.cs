/*
 * Popup view model that carries only an image URL to display.
 */
using Dralevik.Mobile.Enums;

namespace Dralevik.Mobile.ViewModels.Popups
{
    public class AdvertisementPopupViewModel : BasePopupViewModel<PopupResult>
    {
        public string ImageUrl { get; set; }
    }
}
