/*
 * Fetches reviews for one tag by its id.
 */
using System.Threading.Tasks;
using Dralevik.Mobile.Models.ResponseModels.Reviews;

namespace Dralevik.Mobile.Interfaces
{
    public interface IReviewsService
    {
        Task<ReviewsResponseModel> GetTagReviewsAsync(int tagId);
    }
}
