/*
 * Carries a list of list ids, which stays null unless assigned, with no JSON key attribute.
 */
using System.Collections.Generic;

namespace Dralevik.Mobile.Models.RequestModels.Tags
{
    public class TagListsModel
    {
        public List<int> ListIds { get; set; }
    }
}
