/*
 * Runs the onboarding steps in order on the main thread, saving each step's index to settings
 * before it runs so onboarding can later resume from that step through StartFromStepAsync. Steps
 * that handle app resume are subscribed to the lifecycle handler while the sequence runs and
 * unsubscribed afterward. A step asking to stop ends the run and marks onboarding as skipped, and
 * any step's failure clears IsSuccess.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dralevik.Mobile.Controllers.Base;
using Dralevik.Mobile.Controllers.Onboarding.Steps;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Interfaces.Handlers;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.Storage.Interfaces;
using Xamarin.Forms;
using DependencyService = Dralevik.Mobile.Services.DependencyService;

namespace Dralevik.Mobile.Controllers.Onboarding
{
    internal class OnboardingController : IOnboardingController
    {
        private readonly List<ControllerStep> _allExecutionSteps;

        private ILifecycleHandler LifecycleHandler =>
            DependencyService.Container.Resolve<ILifecycleHandler>();

        private ISettingsRepository SettingsRepository => DependencyService.Container.Resolve<ISettingsRepository>();

        /// <summary>
        /// Combined with each step's failure flag by AND, so once false it stays false for the rest
        /// of this controller's life.
        /// </summary>
        public bool IsSuccess { get; set; } = true;

        public OnboardingController()
        {
            _allExecutionSteps = new List<ControllerStep>
            {
                new GetStartedControllerStep(2, false),
            };

            // Non-iOS platforms run only the final step, with index 2; on iOS the list becomes
            // indexes 0, 1 and 2 in that order.
            if (Device.RuntimePlatform == "iOS")
            {
                _allExecutionSteps.Insert(0, new GetStartedControllerStep(0, true));
                _allExecutionSteps.Insert(1, new HowToEnableiOSExtensionWebPageControllerStep(1));
            }
        }

        public async Task LaunchAsync()
        {
            await RunStepsAsync(_allExecutionSteps);
        }

        public async Task StartFromStepAsync(int index)
        {
            // SkipWhile drops steps until the first one with the given index; on iOS, index 1 runs
            // steps 1 and 2, while an index not in the list runs nothing.
            var stepsToExecute = _allExecutionSteps.SkipWhile(step => step.Index != index);
            await RunStepsAsync(stepsToExecute);
        }

        private async Task RunStepsAsync(IEnumerable<ControllerStep> controllerSteps)
        {
            await DeviceExtensions.InvokeOnMainThreadAsync(async () =>
            {
                foreach (var step in controllerSteps)
                {
                    await UpdateOnboardingStepIndex(step.Index);

                    if (step is IAppResumeHandler appResumeHandler)
                    {
                        LifecycleHandler.SubscribeOnAppResume(appResumeHandler);
                    }

                    await step.ExecuteAsync();

                    IsSuccess &= !step.IsSomeWentWrong;

                    if (!step.ContinueExecution)
                    {
                        await UpdateOnboardingSkipped();
                        break;
                    }
                }

                // Unsubscribes every resume-handling step in the sequence, including any the loop
                // never reached because of a break.
                foreach (var step in controllerSteps)
                {
                    if (step is IAppResumeHandler appResumeHandler)
                    {
                        LifecycleHandler.UnsubscribeOnAppResume(appResumeHandler);
                    }
                }
            });
        }

        private async Task UpdateOnboardingSkipped()
        {
            var settings = await SettingsRepository.FirstAsync();

            // With no settings row, nothing is saved.
            if (settings != null)
            {
                settings.OnboardingSkipped = true;
                await SettingsRepository.UpdateAsync(settings);
            }
        }

        private async Task UpdateOnboardingStepIndex(int index)
        {
            var settings = await SettingsRepository.FirstAsync();

            if (settings != null)
            {
                settings.OnboardingStepIndex = index;
                await SettingsRepository.UpdateAsync(settings);
            }
        }
    }
}
