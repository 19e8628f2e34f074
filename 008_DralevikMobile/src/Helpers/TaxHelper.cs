/*
 * Estimates tax as price times a rate parsed invariantly from text, rounded to two decimals; an
 * unparsable rate leaves the rate at 0, giving 0.
 */
using System;
using System.Globalization;

namespace Dralevik.Mobile.Helpers
{
    public static class TaxHelper
    {
        public static double GetEstimatedTax(double price, string taxRateStr)
        {
            Double.TryParse(taxRateStr, NumberStyles.Any, CultureInfo.InvariantCulture, out double taxRate);

            return Math.Round(price * taxRate, 2);
        }
    }
}
