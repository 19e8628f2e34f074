/*
 * Immutable pair of an identifier and a display title for a notification action, both fixed at
 * construction.
 */
namespace Dralevik.Mobile.Models
{
    public class NotificationActionItem
    {
        public NotificationActionItem(string identifier, string title)
        {
            Identifier = identifier;
            Title = title;
        }

        public string Identifier { get; }

        public string Title { get; }
    }
}
