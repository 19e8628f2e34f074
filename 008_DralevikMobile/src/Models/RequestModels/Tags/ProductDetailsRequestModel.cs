/*
 * Product details request by URL and currency with optional properties; Action is 1 unless
 * overwritten.
 */
using System.Collections.Generic;

namespace Dralevik.Mobile.Models.RequestModels.Tags
{
    public class ProductDetailsRequestModel
    {
        public int Action { get; set; } = 1;

        public string Url { get; set; }

        public string Currency { get; set; }

        public Dictionary<string, string> Properties { get; set; }
    }
}
