/*
 * Holds a postal address as exchanged in JSON, with each property mapped to a short key such as
 * line1 or zip, plus a check for emptiness and a one-line summary of the address.
 */
using System;
using Newtonsoft.Json;

namespace Dralevik.Mobile.Models
{
    public class AddressModel
    {
        [JsonProperty("id")]
        public long Id { get; set; }

        [JsonProperty("line1")]
        public string AddressLine1 { get; set; }

        [JsonProperty("line2")]
        public string AddressLine2 { get; set; }

        [JsonProperty("city")]
        public string City { get; set; }

        [JsonProperty("state")]
        public string State { get; set; }

        [JsonProperty("zip")]
        public string Zip { get; set; }

        [JsonProperty("country")]
        public string Country { get; set; }

        [JsonProperty("name")]
        public string FullName { get; set; }

        [JsonProperty("phone")]
        public string PhoneNumber { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("isDefault")]
        public bool IsDefault { get; set; }

        [JsonProperty("taxRate")]
        public string TaxRate { get; set; }

        /// <summary>
        /// Counts an address as empty only when FullName, Country and Zip are all null or
        /// whitespace. Other fields are not checked, so an address holding only a City still
        /// reports empty.
        /// </summary>
        public bool IsEmpty()
        {
            return String.IsNullOrWhiteSpace(FullName)
                && String.IsNullOrWhiteSpace(Country)
                && String.IsNullOrWhiteSpace(Zip);
        }


        public string CombinedAddressString
        {
            get
            {
                return $"{AddressLine1}, {City}, {State}";
            }
        }
    }
}
