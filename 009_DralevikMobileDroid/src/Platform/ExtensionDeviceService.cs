using Dralevik.Mobile.Interfaces.Native;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Dralevik.Mobile.Droid.Platform
{
    public class ExtensionDeviceService : IExtensionDeviceService
    {
        /// <summary>
        /// Android reports no safe-area insets here.
        /// </summary>
        public Thickness GetSafeArea() => default(Thickness);

        public bool IsXFamily() => false;

        public void Dispose() { }
    }
}
