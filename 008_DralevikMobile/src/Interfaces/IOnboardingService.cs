/*
 * Reads and advances tutorial state for a platform string; every call returns onboarding info.
 */
using System.Threading.Tasks;
using Dralevik.Mobile.Models.ResponseModels.Onboarding;

namespace Dralevik.Mobile.Interfaces
{
    public interface IOnboardingService
    {
        Task<OnboardingInfoResponseModel> GetTutorialStateAsync(string platform);
        
        Task<OnboardingInfoResponseModel> FinishTutorialAsync(string platform);
        
        Task<OnboardingInfoResponseModel> MarkCongratsPopupAsViewedAsync(string platform);
    }
}
