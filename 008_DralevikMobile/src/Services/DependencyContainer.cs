using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Autofac;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Tabs;
using Dralevik.Mobile.ViewModels.Base;
using Xamarin.Forms;

namespace Dralevik.Mobile.Services
{
    /// <summary>
    /// Autofac behind IDependencyContainer. Registrations collect in a builder until Build; after
    /// it they are fixed and Resolve is served by the built container. Views are created through
    /// the container too, so their constructors may take registered services.
    /// </summary>
    public class DependencyContainer : IDependencyContainer
    {
        private readonly ContainerBuilder _builder = new ContainerBuilder();
        private readonly Dictionary<Type, Type> _viewTypesByViewModelType = new Dictionary<Type, Type>();
        private readonly HashSet<Type> _registeredBindingTypes = new HashSet<Type>();

        private IContainer _container;

        /// <summary>
        /// Lets a registrator add its registrations; call before Build.
        /// </summary>
        public void InitializeRegistrations(IDependenciesRegistrator registrator)
        {
            if (registrator == null)
            {
                throw new ArgumentNullException(nameof(registrator), "No dependencies registrator was found to initialize the container with.");
            }

            registrator.Initialize(this);
        }

        public T Resolve<T>() where T : class
        {
            return Container.Resolve<T>();
        }

        public T Resolve<T>(string serviceName) where T : class
        {
            return Container.ResolveNamed<T>(serviceName);
        }

        /// <summary>
        /// Null when no view is bound to the view model. The view is created on the main thread.
        /// </summary>
        public async Task<View> ResolveViewForViewModelAsync<TViewModel>()
        {
            var viewType = GetViewType(typeof(TViewModel));
            if (viewType == null)
            {
                return null;
            }

            return await DeviceExtensions.InvokeOnMainThreadAsync(() => Task.FromResult(Container.Resolve(viewType) as View));
        }

        /// <summary>
        /// Looks the view up by the view model's runtime type, then by its base types.
        /// </summary>
        public BaseTab ResolveTabForViewModel(BaseViewModel viewModel)
        {
            if (viewModel == null)
            {
                throw new ArgumentNullException(nameof(viewModel));
            }

            var viewType = GetViewType(viewModel.GetType());
            if (viewType == null)
            {
                throw new InvalidOperationException($"No tab is bound to {viewModel.GetType().Name}.");
            }

            return Container.Resolve(viewType) as BaseTab
                ?? throw new InvalidOperationException($"{viewType.Name} bound to {viewModel.GetType().Name} is not a tab.");
        }

        /// <summary>
        /// Null when no page is bound to the view model. The page is created on the main thread.
        /// </summary>
        public async Task<Page> ResolvePageForViewModelAsync<TViewModel>()
        {
            var viewType = GetViewType(typeof(TViewModel));
            if (viewType == null)
            {
                return null;
            }

            return await DeviceExtensions.InvokeOnMainThreadAsync(() => Task.FromResult(Container.Resolve(viewType) as Page));
        }

        /// <summary>
        /// Both types are registered for per-resolve creation. A view model that is registered
        /// elsewhere keeps that registration.
        /// </summary>
        public void RegisterBinding<TViewModel, TView>()
            where TView : class
            where TViewModel : class
        {
            EnsureNotBuilt();

            _viewTypesByViewModelType[typeof(TViewModel)] = typeof(TView);

            if (_registeredBindingTypes.Add(typeof(TView)))
            {
                var registration = _builder.RegisterType(typeof(TView)).AsSelf().PreserveExistingDefaults();
                // Callers set the view model as BindingContext themselves, so a parameterless
                // constructor is preferred over one that would build a second view model.
                if (typeof(TView).GetConstructor(Type.EmptyTypes) != null)
                {
                    registration.UsingConstructor(Type.EmptyTypes);
                }
            }

            if (_registeredBindingTypes.Add(typeof(TViewModel)))
            {
                _builder.RegisterType(typeof(TViewModel)).AsSelf().PreserveExistingDefaults();
            }
        }

        public void Register<TImplementation>()
        {
            EnsureNotBuilt();
            _builder.RegisterType(typeof(TImplementation)).AsSelf();
        }

        public void Register<TImplementation>(Func<IComponentContext, TImplementation> func)
        {
            EnsureNotBuilt();
            _builder.Register(func).As<TImplementation>();
        }

        public void Register<TImplementation>(Func<IComponentContext, TImplementation> func, string serviceName)
        {
            EnsureNotBuilt();
            _builder.Register(func).Named<TImplementation>(serviceName);
        }

        public void Register<TAbstraction, TImplementation>(Func<IComponentContext, TImplementation> func)
        {
            EnsureNotBuilt();
            _builder.Register(func).As<TAbstraction>();
        }

        public void RegisterSingle<TImplementation>()
        {
            EnsureNotBuilt();
            _builder.RegisterType(typeof(TImplementation)).AsSelf().SingleInstance();
        }

        public void RegisterSingle<TImplementation>(Func<IComponentContext, TImplementation> func)
        {
            EnsureNotBuilt();
            _builder.Register(func).As<TImplementation>().SingleInstance();
        }

        public void RegisterSingle<TImplementation>(Func<IComponentContext, TImplementation> func, string serviceName)
        {
            EnsureNotBuilt();
            _builder.Register(func).Named<TImplementation>(serviceName).SingleInstance();
        }

        public void RegisterSingle<TAbstraction, TImplementation>()
        {
            EnsureNotBuilt();
            _builder.RegisterType(typeof(TImplementation)).As(typeof(TAbstraction)).SingleInstance();
        }

        public void RegisterSingle<TAbstraction, TImplementation>(Func<IComponentContext, TImplementation> func)
        {
            EnsureNotBuilt();
            _builder.Register(func).As<TAbstraction>().SingleInstance();
        }

        public void Build()
        {
            EnsureNotBuilt();
            _container = _builder.Build();
        }

        private IContainer Container =>
            _container ?? throw new InvalidOperationException("The dependency container is not built yet; call Build first.");

        private Type GetViewType(Type viewModelType)
        {
            for (var type = viewModelType; type != null; type = type.BaseType)
            {
                if (_viewTypesByViewModelType.TryGetValue(type, out var viewType))
                {
                    return viewType;
                }
            }

            return null;
        }

        private void EnsureNotBuilt()
        {
            if (_container != null)
            {
                throw new InvalidOperationException("The dependency container is already built; registrations must come before Build.");
            }
        }
    }
}
