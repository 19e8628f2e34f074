/*
 * Read-only pair of a property dictionary and a NotifyWhen string, set only through the
 * constructor; the dictionary reference is stored as given, not copied.
 */
using System.Collections.Generic;

namespace Dralevik.Mobile.Models.RequestModels.Tags
{
    public class TagPropertiesRequestModel
    {
        public TagPropertiesRequestModel(Dictionary<string, string> properties, string notifyWhen)
        {
            Properties = properties;
            NotifyWhen = notifyWhen;
        }

        public Dictionary<string, string> Properties { get; }

        public string NotifyWhen { get; }
    }
}
