/*
 * Adds nullable favorite and stake values to StoreModel's id, name, domain and logo.
 */
namespace Dralevik.Mobile.Models.ResponseModels.Wallet
{
    public class ExtendedStoreModel : StoreModel
    {
        public bool? IsFavorite { get; set; }

        public double? Stake { get; set; }
    }
}
