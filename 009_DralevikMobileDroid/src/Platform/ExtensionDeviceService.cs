/*
 * Android device queries: reports no safe-area insets, never reports the X-family flag, and gives
 * the main display size in density-independent units.
 */
using Dralevik.Mobile.Interfaces.Native;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Dralevik.Mobile.Droid.Platform
{
    public class ExtensionDeviceService : IExtensionDeviceService
    {
        public Thickness GetSafeArea() => default(Thickness);

        public bool IsXFamily() => false;

        /// <summary>
        /// The main display in density-independent units.
        /// </summary>
        public Size GetScreenSize()
        {
            var displayInfo = DeviceDisplay.MainDisplayInfo;
            // Pixels divided by density, e.g. 1080×2340 at density 2.75 gives about 392.7×850.9.
            return new Size(displayInfo.Width / displayInfo.Density, displayInfo.Height / displayInfo.Density);
        }

        public void Dispose() { }
    }
}
