/*
 * Reads and updates the user's mobile tutorial state through one path whose platform query value
 * comes from the caller; for example, "ios" gives "v2/user/tutorial_state/mobile?platform=ios". A
 * GET reads the state, and each PUT sends a one-entry dictionary that sets a single flag to true.
 * Finishing the tutorial and marking the congrats popup as viewed are therefore separate requests,
 * both typed as OnboardingInfoResponseModel.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Models.ResponseModels.Onboarding;
using Dralevik.Mobile.WebClients.ResponseWrappers;

namespace Dralevik.Mobile.Services.API
{
    public class OnBoardingAPIService
    {
        private const string TUTORIAL_STATE_PATH = "v2/user/tutorial_state/mobile?platform={0}";

        private readonly IWebClient _webClient;

        public OnBoardingAPIService(IWebClient webClient)
        {
            _webClient = webClient;
        }

        public async Task<DataResponseWrapper<OnboardingInfoResponseModel>> GetTutorialStateAsync(string platform)
        {
            return await _webClient.GetAsync<OnboardingInfoResponseModel>(string.Format(TUTORIAL_STATE_PATH, platform), true, false);
        }

        public async Task<DataResponseWrapper<OnboardingInfoResponseModel>> FinishTutorialAsync(string platform)
        {
            // Only this flag is in the body; congrats_popup_viewed is set by its own call below.
            var requestModel = new Dictionary<string, bool>() { { "tutorial_finished", true } };

            return await _webClient.PutAsync<OnboardingInfoResponseModel, Dictionary<string, bool>>(string.Format(TUTORIAL_STATE_PATH, platform), requestModel, true);
        }

        public async Task<DataResponseWrapper<OnboardingInfoResponseModel>> MarkCongratsPopupAsViewedAsync(string platform)
        {
            var requestModel = new Dictionary<string, bool>() { { "congrats_popup_viewed", true } };

            return await _webClient.PutAsync<OnboardingInfoResponseModel, Dictionary<string, bool>>(string.Format(TUTORIAL_STATE_PATH, platform), requestModel, true);
        }
    }
}
