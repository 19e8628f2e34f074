/*
 * Sends an app-store rating outcome to the server. The rating type, what prompted it and the
 * feedback text are packed into one request model and passed to the profile API, whose boolean
 * result is returned unchanged.
 */
using System.Threading.Tasks;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Models.RequestModels.ApplicationReview;
using Dralevik.Mobile.Services.API;

namespace Dralevik.Mobile.Services.Data
{
    public class StoreReviewService
    {
        private readonly ProfileAPIService _profileAPIService;

        public StoreReviewService(ProfileAPIService profileAPIService)
        {
            _profileAPIService = profileAPIService;
        }

        public async Task<bool> SendApplicationReviewAsync(StoreReviewType type, StoreReviewTrigger trigger, string feedback)
        {
            var applicationReview = new ApplicationReviewRequestModel
            {
                RateType = type,
                TriggerType = trigger,
                Feedback = feedback
            };
            return await _profileAPIService.SendApplicationReviewAsync(applicationReview);
        }
    }
}
