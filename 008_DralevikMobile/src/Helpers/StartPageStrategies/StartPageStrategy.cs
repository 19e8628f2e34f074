/*
 * Base for start-page strategies: subclasses implement Init to set the first page through the
 * navigation service resolved from the container.
 */
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Services;

namespace Dralevik.Mobile.Helpers.StartPageStrategies
{
    public abstract class StartPageStrategy
    {
        protected INavigationService NavigationService => DependencyService.Container.Resolve<INavigationService>();

        public abstract void Init();
    }
}
