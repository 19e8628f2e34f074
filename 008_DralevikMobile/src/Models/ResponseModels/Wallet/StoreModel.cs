/*
 * Base store record with an id, name, domain and logo, which ExtendedStoreModel builds on.
 */
namespace Dralevik.Mobile.Models.ResponseModels.Wallet
{
    public class StoreModel
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string Domain { get; set; }

        public string Logo { get; set; }
    }
}
