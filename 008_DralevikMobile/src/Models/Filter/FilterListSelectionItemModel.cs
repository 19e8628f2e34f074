/*
 * Selection item built from an id and name that also carries a shortened list URL, which is stored
 * as given.
 */
namespace Dralevik.Mobile.Models.Filter
{
    public class FilterListSelectionItemModel : SelectionItemModel
    {
        public string ShortenListUrl { get; set; }

        public FilterListSelectionItemModel(int id, string name, string shortenUrl) : base(id, name)
        {
            ShortenListUrl = shortenUrl;
        }
    }
}
