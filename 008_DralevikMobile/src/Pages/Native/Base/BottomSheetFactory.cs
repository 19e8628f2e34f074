/*
 * Returns the tablet strategy on the Tablet idiom and the mobile strategy on every other idiom.
 */
using Xamarin.Forms;

namespace Dralevik.Mobile.Pages.Native.Base
{
    public static class BottomSheetFactory
    {
        public static IBottomSheetStrategy Create()
        {
            return Device.Idiom == TargetIdiom.Tablet ? new TabletBottomSheetStrategy() : new MobileBottomSheetStrategy();
        }
    }
}
