using Dralevik.Mobile.Interfaces;
using Xamarin.Forms;

namespace Dralevik.Mobile.Services
{
    /// <summary>
    /// Static class for dependency resolution, handles lazy initialization of container.
    /// </summary>
    public static class DependencyService
    {
        private static readonly object _syncObject = new object();

        private static IDependencyContainer _container;

        /// <summary>
        /// Gets dependency container for current context.
        /// </summary>
        public static IDependencyContainer Container
        {
            get
            {
                // The outer check skips the lock once the container exists. The inner check makes
                // sure that when several threads find it null together, only one of them builds
                // it.
                if (_container == null)
                {
                    lock (_syncObject)
                    {
                        if (_container == null)
                        {
                            _container = InitializeContainer();
                        }
                    }
                }

                return _container;
            }
        }

        /// <summary>
        /// Invalidates current container.
        /// Usefull for unit testing when dependencies should be re inited for every test.
        /// At most cases shouldn't be used in real code.
        /// </summary>
        public static void Invalidate()
        {
            // The next read of Container builds and registers a new container from scratch.
            _container = null;
        }

        private static IDependencyContainer InitializeContainer()
        {
            var container = new DependencyContainer();
            // Shared registrations are added first and platform ones second. Build runs only after
            // both sets are in.
            container.InitializeRegistrations(new SharedDependenciesRegistrator());
            // The platform registrator comes from the Xamarin.Forms DependencyService as one
            // global instance.
            var platformDependenciesRegistrator = Xamarin.Forms.DependencyService.Resolve<IDependenciesRegistrator>(DependencyFetchTarget.GlobalInstance);
            container.InitializeRegistrations(platformDependenciesRegistrator);

            container.Build();

            return container;
        }
    }
}
