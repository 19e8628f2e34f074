/*
 * List as returned by the server: the BaseListModel fields plus an integer Id and a shortened URL
 * string.
 */
using Newtonsoft.Json;
using Dralevik.Mobile.Models.Base;
using Dralevik.Mobile.Models.ResponseModels.Tags;

namespace Dralevik.Mobile.Models.ResponseModel
{
    public class ListResponseModel : BaseListModel
    {
        public int Id { get; set; }

        public string ShortenUrl { get; set; }
    }
}
