using System;
using SQLite;

namespace Dralevik.Mobile.Storage.Models
{
    /// <summary>
    /// A store rule cached by host; Content holds the rule as JSON.
    /// </summary>
    [Table("Rules")]
    public class RuleEntity : IBaseEntity
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        public int StoreId { get; set; }

        [Indexed]
        public string StoreUrl { get; set; }

        public string Content { get; set; }

        public DateTime LastUpdated { get; set; }
    }
}
