/*
 * Reads saved cards and addresses under an entity key and offers checks on whether each list has
 * items. The response-level checks first guard against a null Entity and then call the entity's
 * checks. Those checks in turn guard against null lists, so no call here throws on a partly
 * missing payload.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Dralevik.Mobile.Models.RequestModels;
using Dralevik.Mobile.Models.ResponseModel;

namespace Dralevik.Mobile.Models.ResponseModels
{
    public class PaymentInfoResponseModel : BaseJavaResponseModel
    {
        [JsonProperty("entity")]
        public PaymentInfoEntity Entity { get; set; }

        /// <summary>
        /// True only when there is at least one card and at least one address. For example, one
        /// card with an empty address list gives false.
        /// </summary>
        public bool IsNotEmpty()
        {
            return IsNotCardEmpty() && IsNotAddressEmpty();
        }

        public bool IsNotCardEmpty()
        {
            return Entity != null && Entity.IsNotCardEmpty();
        }

        public bool IsNotAddressEmpty()
        {
            return Entity != null && Entity.IsNotAddressEmpty();
        }
    }

    public class PaymentInfoEntity
    {
        [JsonProperty("cards")]
        public List<CardModel> Cards { get; set; }

        [JsonProperty("addresses")]
        public List<AddressModel> Addresses { get; set; }

        /// <summary>
        /// A null list and an empty list both count as empty here.
        /// </summary>
        public bool IsNotCardEmpty()
        {
            return Cards != null && Cards.Any();
        }

        public bool IsNotAddressEmpty()
        {
            return Addresses != null && Addresses.Any();
        }
    }
}
