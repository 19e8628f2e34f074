using System;
using System.Collections.Generic;

namespace Mobile.Shared
{
    public static class SharedConstants
    {
        /// <summary>
        /// ISO 3166-1 alpha-2 codes of the regions whose privacy rules ask for explicit consent:
        /// the EU member states, the other EEA states (Iceland, Liechtenstein, Norway) and the
        /// United Kingdom. Compared without regard to case.
        /// </summary>
        public static readonly HashSet<string> CountryCodesWhereDisplayCheckBox = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "AT", "BE", "BG", "HR", "CY", "CZ", "DK", "EE", "FI", "FR", "DE", "GR", "HU", "IE",
            "IT", "LV", "LT", "LU", "MT", "NL", "PL", "PT", "RO", "SK", "SI", "ES", "SE",
            "IS", "LI", "NO",
            "GB",
        };

        /// <summary>
        /// What separates the words of a text shared to the extension, so the link in it can be
        /// picked out: spaces, tabs and line breaks.
        /// </summary>
        public static readonly char[] ExtensionUrlSeparators = { ' ', '\t', '\r', '\n' };
    }
}
