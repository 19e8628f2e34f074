/*
 * Formats doubles with the en-US culture, so the server receives a dot decimal separator whatever
 * the device locale is.
 */
using System.Globalization;

namespace Dralevik.Mobile.Extensions
{
    public static class NumberExtensions
    {
        private static readonly CultureInfo _cultureInfo = new CultureInfo("en-US");

        public static string ToServerString(this double value) => value.ToString(_cultureInfo);
    }
}
