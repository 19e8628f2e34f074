/*
 * Wraps Autofac-style registration and resolution: services are registered per call or as
 * singletons, optionally under a name, and resolved by type or by name. Views, pages and tabs are
 * looked up from view models.
 */
using System.Threading.Tasks;
using Autofac;
using Dralevik.Mobile.Tabs;
using Dralevik.Mobile.ViewModels.Base;
using Xamarin.Forms;

namespace Dralevik.Mobile.Interfaces
{
    public interface IDependencyContainer
    {
        T Resolve<T>() where T : class;

        T Resolve<T>(string serviceName) where T : class;

        Task<View> ResolveViewForViewModelAsync<TViewModel>();

        BaseTab ResolveTabForViewModel(BaseViewModel viewModel);

        Task<Page> ResolvePageForViewModelAsync<TViewModel>();

        /// <summary>
        /// Pairs a view model type with a view type; both must be reference types.
        /// </summary>
        void RegisterBinding<TViewModel, TView>()
            where TView : class
            where TViewModel : class;

        void Register<TImplementation>();

        void Register<TImplementation>(System.Func<IComponentContext, TImplementation> func);

        /// <summary>
        /// Named overloads register the factory under serviceName, which matches
        /// Resolve&lt;T&gt;(string serviceName).
        /// </summary>
        void Register<TImplementation>(System.Func<IComponentContext, TImplementation> func, string serviceName);

        void Register<TAbstraction, TImplementation>(System.Func<IComponentContext, TImplementation> func);

        void RegisterSingle<TImplementation>();

        void RegisterSingle<TImplementation>(System.Func<IComponentContext, TImplementation> func);

        void RegisterSingle<TImplementation>(System.Func<IComponentContext, TImplementation> func, string serviceName);

        void RegisterSingle<TAbstraction, TImplementation>();

        void RegisterSingle<TAbstraction, TImplementation>(System.Func<IComponentContext, TImplementation> func);

        /// <summary>
        /// Build is separate from registration; in Autofac, registrations go into a builder before
        /// the container is built.
        /// </summary>
        void Build();
    }
}
