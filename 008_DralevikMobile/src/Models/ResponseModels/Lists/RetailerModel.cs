/*
 * A retailer reference made of a numeric id, display name, domain and logo string.
 */
namespace Dralevik.Mobile.Models.ResponseModels.Lists
{
    public class RetailerModel
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string Domain { get; set; }

        public string Logo { get; set; }
    }
}
