/*
 * Response whose "entity" key carries one AddressModel alongside the base status fields.
 */
using Newtonsoft.Json;

namespace Dralevik.Mobile.Models.ResponseModel
{
    public class AddressResponseModel : BaseJavaResponseModel
    {
        [JsonProperty("entity")]
        public AddressModel Entity { get; set; }
    }
}
