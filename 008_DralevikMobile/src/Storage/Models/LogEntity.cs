using System;
using SQLite;

namespace Dralevik.Mobile.Storage.Models
{
    /// <summary>
    /// One stored log entry; Type is the LogType value and Payload is JSON or null.
    /// </summary>
    [Table("Logs")]
    public class LogEntity : IBaseEntity
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        public DateTime DateTime { get; set; }

        public int Type { get; set; }

        public string Message { get; set; }

        public string Payload { get; set; }
    }
}
