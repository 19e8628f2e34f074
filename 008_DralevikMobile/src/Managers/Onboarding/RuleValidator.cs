/*
 * Runs onboarding rules in the given order, invoking each one whose IsValidAsync returns true, and
 * stops after a rule clears ContinueExecution.
 */
using System.Threading.Tasks;
using Dralevik.Mobile.Interfaces.Handlers;
using Dralevik.Mobile.Services;

namespace Dralevik.Mobile.Managers.Onboarding
{
    public class RuleValidator : IRuleValidator
    {
        private ILifecycleHandler LifecycleHandler => DependencyService.Container.Resolve<ILifecycleHandler>();

        public async Task ValidateAsync(params BaseRule[] rules)
        {
            foreach (var rule in rules)
            {
                var isValid = await rule.IsValidAsync();
                if (isValid)
                {
                    // A valid rule that also handles app resume is subscribed before it runs, so
                    // resume events reach it while its InvokeAsync is in progress.
                    if (rule is IAppResumeHandler appResumeHandler)
                    {
                        LifecycleHandler.SubscribeOnAppResume(appResumeHandler);
                    }

                    await rule.InvokeAsync();
                    if (!rule.ContinueExecution)
                    {
                        break;
                    }
                }
            }

            // Unsubscribes every resume-handling rule afterwards, including those never subscribed
            // or skipped by the break.
            foreach (var rule in rules)
            {
                if (rule is IAppResumeHandler appResumeHandler)
                {
                    LifecycleHandler.UnsubscribeOnAppResume(appResumeHandler);
                }
            }
        }
    }
}
