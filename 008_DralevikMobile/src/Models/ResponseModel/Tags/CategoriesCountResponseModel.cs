/*
 * Four integer counters: on sale, back in stock, low in stock and favorites.
 */
namespace Dralevik.Mobile.Models.ResponseModel.Tags
{
    public class CategoriesCountResponseModel
    {
        public int OnSale { get; set; }

        public int BackInStock { get; set; }

        public int LowInStock { get; set; }

        public int Favorites { get; set; }
    }
}
