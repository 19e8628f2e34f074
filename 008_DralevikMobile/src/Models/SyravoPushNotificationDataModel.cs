/*
 * Push notification data with an author, message, type and integer timestamp, read from the JSON
 * keys author, message, type and ts.
 */
using Dralevik.Mobile.Enums;
using Newtonsoft.Json;

namespace Dralevik.Mobile.Models
{
    public class SyravoPushNotificationDataModel
    {
        [JsonProperty("author")]
        public string Author { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }

        [JsonProperty("type")]
        public SyravoNotificationType Type { get; set; }

        [JsonProperty("ts")]
        public int Timestamp { get; set; }
    }
}
