using System.Threading.Tasks;
using Dralevik.Mobile.Models.RequestModels;
using Dralevik.Mobile.Models.ResponseModels.Tags;
using Dralevik.Mobile.Services.API;
using Dralevik.Mobile.WebClients.ResponseWrappers;
using Xamarin.Essentials;

namespace Dralevik.Mobile.Services
{
    /// <summary>
    /// Service used to make requests to api from extension.
    /// </summary>
    public class ExtensionService
    {
        private readonly TagAPIService _tagAPIService;

        public ExtensionService(TagAPIService tagAPIService)
        {
            _tagAPIService = tagAPIService;
        }

        /// <summary>
        /// Creates tag from url.
        /// </summary>
        /// <param name="url"> original url which was used to crete tag. </param>
        /// <param name="source"> source of tag (quick_mode, instore, analyze_screenshot, from_clipboard, sharing_sheet).</param>
        public Task<DataResponseWrapper<CreateTagFromUrlResponseModel>> CreateTagFromUrlAsync(string url, string source)
        {
            // The source value goes into the request's ItemType and is passed on unchecked. The
            // url is also sent as given.
            var request = new CreateTagFromUrlRequestModel()
            {
                Url = url,
                ItemType = source
            };

            // The wrapped response comes from TagAPIService without any change.
            return _tagAPIService.CreateTagFromUrlAsync(request);
        }
    }
}
