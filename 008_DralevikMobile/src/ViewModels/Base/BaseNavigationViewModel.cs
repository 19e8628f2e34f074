/*
 * Base view model for navigation-stack pages. It holds a bindable title and navigation flags, runs
 * asynchronous initialization off the UI thread, and tracks whether the page is currently shown.
 * The view calls Initialize when appearing, then OnAppearing, OnDisappearing and OnPopped as the
 * page moves through its lifecycle. Derived classes put their loading in InitializeAsync and can
 * await WaitWhileTabIsInitializingAsync before relying on its results.
 */
using System;
using System.Threading.Tasks;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Services;
using Xamarin.Forms;

namespace Dralevik.Mobile.ViewModels.Base
{
    /// <summary>
    /// Base ViewModel class for NavigationPage pages
    /// </summary>
    public abstract class BaseNavigationViewModel : BaseViewModel
    {
        #region Private Fields

        private string _title;
        private bool _isInitializing;
        private bool _canGoBack;
        private bool _isBottomNavigationHidden;
        
        #endregion

        #region Protected Properties

        protected Task InitializeTask;

        protected bool IsAppeared { get; set; }

        #endregion

        #region Public Properties

        /// <summary>
        /// True as soon as Initialize has stored the task, even while that task is still running or
        /// after it has failed.
        /// </summary>
        public bool IsInitialized => InitializeTask != null;

        public string Title
        {
            get => _title;
            set => SetField(ref _title, value);
        }

        public bool IsInitializing
        {
            get => _isInitializing;
            set => SetField(ref _isInitializing, value);
        }

        public bool CanGoBack
        {
            get => _canGoBack;
            set => SetField(ref _canGoBack, value);
        }

        public bool IsBottomNavigationHidden
        {
            get => _isBottomNavigationHidden;
            // Raises no property-changed event. Every assignment, even of an unchanged value,
            // broadcasts the new value through MessagingCenter with this instance as sender.
            set
            {
                _isBottomNavigationHidden = value;
                MessagingCenter.Send(this, "mcbnvu", value);
            }
        }

        #endregion

        /// <summary>
        /// Initialize your view or ViewModel, e.g set your pagesize, default sortBy etc.
        /// must call this from the View on appearing not the constructor for performance.
        /// </summary>
        public void Initialize()
        {
            IsInitializing = true;
            // InitializeAsync runs on a thread-pool thread, so overrides must marshal UI-bound
            // work themselves. A second call replaces the stored task.
            InitializeTask = Task.Run(InitializeAsync);
            // ContinueWith fires whether the task completes, faults or is cancelled, so
            // IsInitializing is always reset, and the reset happens on the main thread.
            InitializeTask.ContinueWith(t => DeviceExtensions.InvokeOnMainThreadIfRequired(() => { IsInitializing = false; }));
        }

        protected virtual Task InitializeAsync()
        {
            return Task.CompletedTask;
        }

        protected async Task WaitWhileTabIsInitializingAsync()
        {
            // Polls the flag every 100 ms instead of awaiting InitializeTask, and returns at once
            // if Initialize was never called.
            while (IsInitializing)
            {
                await Task.Delay(100);
            }
        }

        public virtual void OnAppearing()
        {
            IsAppeared = true;
        }

        public virtual void OnDisappearing()
        {
            IsAppeared = false;
        }

        /// <summary>
        /// Popping clears IsAppeared the same way disappearing does.
        /// </summary>
        public virtual void OnPopped()
        {
            IsAppeared = false;
        }
    }
}
