/*
 * Fetches reviews for a tag through TagAPIService and returns the Data of the response.
 */
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Models.ResponseModels.Reviews;
using Dralevik.Mobile.Services.API;
using System.Threading.Tasks;

namespace Dralevik.Mobile.Services
{
    public class ReviewsService : IReviewsService
    {
        private readonly TagAPIService _tagAPIService;

        public ReviewsService(TagAPIService tagAPIService)
        {
            _tagAPIService = tagAPIService;
        }

        public async Task<ReviewsResponseModel> GetTagReviewsAsync(int tagId)
        {
            var response = await _tagAPIService.GetTagReviewsAsync(tagId);

            // Data is passed through unchanged, including when it is null.
            return response.Data;
        }
    }
}
