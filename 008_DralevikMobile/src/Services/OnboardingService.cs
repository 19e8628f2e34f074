/*
 * Forwards onboarding tutorial requests to OnBoardingAPIService and returns the Data of each
 * response. All three methods lowercase the platform with the invariant culture before sending it,
 * so "Android" and "ANDROID" both go out as "android". A null platform throws before any request
 * is made.
 */
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Models.ResponseModels.Onboarding;
using Dralevik.Mobile.Services.API;
using System;
using System.Threading.Tasks;

namespace Dralevik.Mobile.Services
{
    public class OnboardingService : IOnboardingService
    {
        private readonly OnBoardingAPIService _onBoardingAPIService;

        public OnboardingService(OnBoardingAPIService onBoardingAPIService)
        {
            _onBoardingAPIService = onBoardingAPIService;
        }

        public async Task<OnboardingInfoResponseModel> GetTutorialStateAsync(string platform)
        {
            var onboardingResponse = await _onBoardingAPIService.GetTutorialStateAsync(platform.ToLowerInvariant());

            return onboardingResponse.Data;
        }

        public async Task<OnboardingInfoResponseModel> FinishTutorialAsync(string platform)
        {
            var onboardingResponse = await _onBoardingAPIService.FinishTutorialAsync(platform.ToLowerInvariant());

            return onboardingResponse.Data;
        }

        public async Task<OnboardingInfoResponseModel> MarkCongratsPopupAsViewedAsync(string platform)
        {
            var onboardingResponse =
                await _onBoardingAPIService.MarkCongratsPopupAsViewedAsync(platform.ToLowerInvariant());

            return onboardingResponse.Data;
        }
    }
}
