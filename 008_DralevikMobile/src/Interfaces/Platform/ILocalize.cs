/*
 * Declares getting and setting the current CultureInfo and reading the device region.
 */
using System.Globalization;

namespace Dralevik.Mobile.Interfaces.Platform
{
    public interface ILocalize
    {
        CultureInfo GetCurrentLocale();

        void SetLocale(CultureInfo cultureInfo);

        string GetCurrentDeviceRegion();
    }
}
