using System.Threading.Tasks;
using Dralevik.Mobile.Interfaces.Platform;
using Dralevik.Mobile.Interfaces.Services;

namespace Dralevik.Mobile.Services
{
    /// <summary>
    /// Store review through the platform's store page: each platform names its page in
    /// LinkToStore, and a review request opens that page.
    /// </summary>
    public abstract class BaseStoreReviewService : IStoreReviewService
    {
        protected abstract string LinkToStore { get; }

        private IApplicationLauncher ApplicationLauncher => DependencyService.Container.Resolve<IApplicationLauncher>();

        /// <summary>
        /// Platforms with an in-app review prompt override this; here the store page is opened.
        /// </summary>
        public virtual Task ShowStoreReviewControllerAsync()
        {
            return NavigateToStoreAsync();
        }

        /// <summary>
        /// appUrl, when given, is opened instead of the platform's store page.
        /// </summary>
        public virtual Task NavigateToStoreAsync(string appUrl = null)
        {
            return ApplicationLauncher.OpenUrlAsync(!string.IsNullOrEmpty(appUrl) ? appUrl : LinkToStore, true);
        }
    }
}
