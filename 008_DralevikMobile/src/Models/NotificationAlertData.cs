/*
 * Holds the title, subtitle and body of a notification alert.
 */
namespace Dralevik.Mobile.Models
{
    public class NotificationAlertData
    {
        public string Title { get; set; }

        public string Subtitle { get; set; }

        public string Body { get; set; }
    }
}
