/*
 * Four preview lists of tags (last saved, on sale, back in stock and low in stock), each of which
 * may be null.
 */
using System.Collections.Generic;

namespace Dralevik.Mobile.Models.ResponseModel.Tags
{
    public class PreviewTagsResponseModel
    {
        public List<ExtendedTagResponseModel> LastSaved { get; set; }

        public List<ExtendedTagResponseModel> OnSale { get; set; }

        public List<ExtendedTagResponseModel> BackInStock { get; set; }

        public List<ExtendedTagResponseModel> LowInStock { get; set; }
    }
}
