using SQLite;

namespace Dralevik.Mobile.Storage.Models
{
    /// <summary>
    /// Local copy of a retailer from the catalogue sync. Id is the server id, so the same retailer
    /// loaded again replaces its stored row instead of adding one.
    /// </summary>
    [Table("Retailers")]
    public class RetailerEntity : IBaseEntity
    {
        [PrimaryKey]
        public int Id { get; set; }

        /// <summary>
        /// The retailer's "self_id", used by the regional endpoints and favourites.
        /// </summary>
        [Indexed]
        public int RegionalId { get; set; }

        public string Name { get; set; }

        [Indexed]
        public string Domain { get; set; }

        public string LogoImageUri { get; set; }

        public double? Stake { get; set; }

        public double? PlusStake { get; set; }

        public bool IsStorePageAvailable { get; set; }
    }
}
