/*
 * Contract for an onboarding flow. It can be launched, started at a given step index, and exposes
 * a settable success flag.
 */
using System.Threading.Tasks;

namespace Dralevik.Mobile.Controllers.Onboarding
{
    public interface IOnboardingController
    {
        Task LaunchAsync();

        Task StartFromStepAsync(int index);

        bool IsSuccess { get; set; }
    }
}
