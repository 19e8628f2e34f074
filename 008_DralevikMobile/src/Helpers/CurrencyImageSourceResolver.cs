/*
 * Resolves a currency to an image source. Known currencies map to embedded SVG resource names;
 * otherwise a country code builds a remote flag image address, and with neither the result is an
 * empty string.
 */
using System.Collections.Generic;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Resources;

namespace Dralevik.Mobile.Helpers
{
    public class CurrencyImageSourceResolver : ICurrencyImageSourceResolver
    {
        private readonly Dictionary<string, string> _defaultCurrencies;

        public CurrencyImageSourceResolver()
        {
            // The localized default-currency text is also a key, so it is read from resources
            // once, when the resolver is constructed.
            _defaultCurrencies = new Dictionary<string, string>
            {
                {AppResources.MainProfileDefaultCurrencyText, "multi_currency"},
                {"USD", "us"},
                {"EUR", "eu"},
                {"GBP", "gb"},
                {"AUD", "au"},
                {"CAD", "ca"}
            };
        }

        public string Resolve(string currency, string countryCode = null)
        {
            if (_defaultCurrencies.ContainsKey(currency))
            {
                // Keys match case-sensitively; for example, "EUR" gives
                // Dralevik.Mobile.Resources.Svg.eu.svg.
                return "Dralevik.Mobile.Resources.Svg." + _defaultCurrencies[currency] + ".svg";
            }

            if (!string.IsNullOrEmpty(countryCode))
            {
                // The country code is lowercased, so "DE" ends the address with de.svg.
                return "https://www.shopapp.example/images/flags/4x3/" + countryCode.ToLower() + ".svg";
            }

            return string.Empty;
        }
    }
}
