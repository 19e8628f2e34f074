/*
 * Three flags that record guest status, whether the tutorial is finished and whether the
 * congratulations popup was viewed.
 */
namespace Dralevik.Mobile.Models.ResponseModels.Onboarding
{
    public class OnboardingInfoResponseModel
    {
        public bool Guest { get; set; }
        public bool TutorialFinished { get; set; }
        public bool CongratsPopupViewed { get; set; }
    }
}
