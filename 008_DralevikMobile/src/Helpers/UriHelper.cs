/*
 * Parses a URI's query string into a name-to-value dictionary, decoding both names and values with
 * Uri.UnescapeDataString. A null URI returns null, and a URI without a query returns an empty
 * dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dralevik.Mobile.Helpers
{
    public static class UriHelper
    {
        public static Dictionary<string, string> DecodeQueryParameters(Uri uri)
        {
            if (uri != null)
            {
                if (uri.Query.Length == 0)
                {
                    return new Dictionary<string, string>();
                }

                // Pairs are split on '&' or ';'. Repeated names are merged with commas and extra
                // '=' signs are rejoined, so "?a=1&a=2&k=x=y" gives a "1,2" and k "x=y", and a
                // bare "flag" gives an empty value.
                return (uri.Query + uri.Fragment).TrimStart('?')
                    .Split(new[] { '&', ';' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(parameter => parameter.Split(new[] { '=' }, StringSplitOptions.RemoveEmptyEntries))
                    .GroupBy(parts => Uri.UnescapeDataString(parts[0]),
                        parts => Uri.UnescapeDataString(parts.Length > 2 ? string.Join("=", parts,
                            1, parts.Length - 1) : parts.Length > 1 ? parts[1] : ""))
                    .ToDictionary(grouping => grouping.Key,
                        grouping => string.Join(",", grouping));
            }

            return null;
        }
    }
}
