/*
 * Logs a bottom-sheet close as a click event: the given name, or else "overlay" for Ok and "cross"
 * for any other result.
 */
#region

using Dralevik.Mobile.Enums;
using Dralevik.Mobile.ViewModels.Base;

#endregion

namespace Dralevik.Mobile.Models.Native
{
    public class NotProductPageViewModel : ExtendedBindableObject
    {
        public void TrackCloseEvent(PopupResult popupResult, string trackResult = null)
        {
            TrackClickEvent(trackResult ?? (popupResult == PopupResult.Ok ? "overlay" : "cross"));
        }
    }
}
