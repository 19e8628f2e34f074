/*
 * Payment card exchanged with the server under camelCase keys: a long id, last four digits, card
 * type, billing address, expiration and default flag.
 */
using Newtonsoft.Json;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Models.RequestModel;

namespace Dralevik.Mobile.Models.RequestModels
{
    public class CardModel
    {
        [JsonProperty("id")]
        public long Id { get; set; }
        
        [JsonProperty("lastFourDigits")]
        public string LastFourDigits { get; set; }
        
        [JsonProperty("cardType")]
        public CardType CardType { get; set; }
        
        [JsonProperty("address")]
        public AddressModel Address { get; set; }
        
        /// <summary>
        /// Expiration is kept as an unparsed string; nothing here checks its format.
        /// </summary>
        [JsonProperty("expiration")]
        public string Expiration { get; set; }
        
        [JsonProperty("isDefault")]
        public bool IsDefault { get; set; }
    }
}
