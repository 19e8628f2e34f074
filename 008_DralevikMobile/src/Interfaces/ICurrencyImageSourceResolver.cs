/*
 * Resolves an image source string for a currency, optionally by country code.
 */
namespace Dralevik.Mobile.Interfaces
{
    public interface ICurrencyImageSourceResolver
    {
        string Resolve(string currency, string countryCode = null);
    }
}
