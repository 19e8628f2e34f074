/*
 * Lets a start page react to the app pausing and resuming only while it is on screen, by
 * subscribing to the lifecycle handler in OnAppearing and unsubscribing in OnDisappearing. Resume
 * runs the settable OnResumeAction; pause does nothing unless a subclass overrides it.
 */
using System;
using System.Threading.Tasks;
using Dralevik.Mobile.Interfaces.Handlers;
using Dralevik.Mobile.Services;

namespace Dralevik.Mobile.ViewModels.Base
{
    public class BaseStartViewModel : BasePageViewModel, IAppPauseHandler, IAppResumeHandler
    {
        #region Base Members

        /// <summary>
        /// Resolved once when the instance is built, so subscribe and unsubscribe go to the same
        /// handler.
        /// </summary>
        private readonly ILifecycleHandler _lifecycleHandler = DependencyService.Container.Resolve<ILifecycleHandler>();

        #endregion

        #region Methods

        public Action OnResumeAction;

        /// <summary>
        /// Always true, so the handler may invoke this view model whenever it is subscribed.
        /// </summary>
        public bool CanBeInvoked => true;

        public virtual Task OnPauseAsync()
        {
            return Task.CompletedTask;
        }

        public virtual Task OnResumeAsync()
        {
            OnResumeAction?.Invoke();

            return Task.CompletedTask;
        }

        public override void OnAppearing()
        {
            _lifecycleHandler.SubscribeOnAppResume(this);
            _lifecycleHandler.SubscribeOnAppPause(this);

            base.OnAppearing();
        }

        public override void OnDisappearing()
        {
            base.OnDisappearing();

            _lifecycleHandler.UnsubscribeOnAppResume(this);
            _lifecycleHandler.UnsubscribeOnAppPause(this);
        }

        #endregion
    }
}
