/*
 * Push notification payload whose raw Alert string is parsed into structured alert data as soon as
 * it is assigned.
 */
using Dralevik.Mobile.Enums;
using Newtonsoft.Json;

namespace Dralevik.Mobile.Models
{
    public class PushNotificationModel
    {
        private string _alert;

        public string Alert
        {
            get => _alert;
            // Each assignment to Alert replaces AlertData. Null or empty clears it, and anything
            // else is parsed. Malformed JSON makes the setter throw.
            set
            {
                _alert = value;
                if (string.IsNullOrEmpty(value))
                {
                    AlertData = null;
                }
                else
                {
                    // Strips double-quote characters from both ends before parsing.
                    var json = value.Trim('\"');
                    AlertData = JsonConvert.DeserializeObject<NotificationAlertData>(json);
                }
            }
        }

        [JsonProperty("content-available")]
        public int ContentAvailable { get; set; }

        public string Payload { get; set; }

        public string Image { get; set; }

        public NotificationType Type { get; set; }

        [JsonIgnore]
        public bool IsSilent => ContentAvailable == 1;

        [JsonIgnore]
        public NotificationAlertData AlertData { get; private set; }
    }
}
