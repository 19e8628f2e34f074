/*
 * Bundles the user's lists with plain brand-name strings and the RetailerModel entries from the
 * same reply.
 */
using System.Collections.Generic;

namespace Dralevik.Mobile.Models.ResponseModels.Lists
{
    public class ListsResponseModel
    {
        public List<ListModel> Lists { get; set; }

        public List<string> Brands { get; set; }

        public List<RetailerModel> Retailers { get; set; }
    }
}
