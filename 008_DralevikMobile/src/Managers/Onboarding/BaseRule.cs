/*
 * Base for onboarding rules run by RuleValidator: IsValidAsync decides whether a rule fires,
 * InvokeAsync performs it, and clearing ContinueExecution stops the rules after it. Services are
 * resolved from the container on each access.
 */
using System.Threading.Tasks;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.Storage.Interfaces;

namespace Dralevik.Mobile.Managers.Onboarding
{
    public abstract class BaseRule
    {
        public bool ContinueExecution { get; protected set; } = true;

        protected ISettingsRepository SettingsRepository => DependencyService.Container.Resolve<ISettingsRepository>();

        protected IDialogService DialogService => DependencyService.Container.Resolve<IDialogService>();

        public abstract Task<bool> IsValidAsync();

        public abstract Task InvokeAsync();
    }
}
