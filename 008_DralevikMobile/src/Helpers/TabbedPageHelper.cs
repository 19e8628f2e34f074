/*
 * Routes tab selection requests to DralevikMainPage inside the app's NavigationPage, including
 * when that page is still loading or is not on top. A request made while loading is stored as the
 * initial-tab action that SelectInitialTab runs later. A request made while another page is on top
 * either redirects through the root page or pops to the root and tries again. After each redirect,
 * the helper goes back to selecting Home by default.
 */
using System;
using System.Collections.Generic;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Services;
using Xamarin.Forms;
using DependencyService = Dralevik.Mobile.Services.DependencyService;

namespace Dralevik.Mobile.Helpers
{
    public class TabbedPageHelper
    {
        /// <summary>
        /// Counts attempts made while the navigation stack is empty; it returns to 0 only when a
        /// redirect actually runs.
        /// </summary>
        private int _selectTabTryNumber;
        /// <summary>
        /// Run by SelectInitialTab. It is SelectMainTab by default and is replaced by a deferred
        /// request while the app is loading.
        /// </summary>
        private Action _selectInitialTabAction;

        public bool IsSelectedTabChanged { get; private set; }

        public bool IgnorePopToRootPage { get; set; }

        public TabbedPageHelper()
        {
            _selectInitialTabAction = SelectMainTab;
            IsSelectedTabChanged = false;
        }

        public void SelectInitialTab()
        {
            _selectInitialTabAction();
        }

        /// <summary>
        /// Does nothing unless the main page is a NavigationPage showing DralevikMainPage and the
        /// app is not loading.
        /// </summary>
        public void InitializeTabs()
        {
#pragma warning disable SA1118, SA1117 
            //https://github.com/DotNetAnalyzers/StyleCopAnalyzers/issues/2341
            if (Application.Current?.MainPage is NavigationPage navigationPage && !App.IsLoading && navigationPage.CurrentPage is DralevikMainPage dralevikMainPage)
            {
                DeviceExtensions.InvokeOnMainThreadIfRequired(dralevikMainPage.InitializeTabs);
            }
#pragma warning restore SA1118, SA1117 
        }

        public void SetSelectedTab(TabType type, object data = null)
        {
            var mainPage = Application.Current?.MainPage;
#pragma warning disable SA1118, SA1117 
            //https://github.com/DotNetAnalyzers/StyleCopAnalyzers/issues/2341
            if (mainPage is NavigationPage navigationPage)
            {
                // The main page is on top and ready, so the tab is switched on the main thread and
                // the deferred state is cleared.
                if (!App.IsLoading && navigationPage.CurrentPage is DralevikMainPage dralevikMainPage)
                {
                    DeviceExtensions.InvokeOnMainThreadIfRequired(() =>
                    {
                        _selectTabTryNumber = 0;
                        dralevikMainPage.RedirectToTab(type, data);
                        ResetToDefaultState();
                    });

                    return;
                }

                // The main page is on top but still loading, so the request is kept for
                // SelectInitialTab only if CanRedirect accepts the type; otherwise it is dropped.
                if (navigationPage.CurrentPage is DralevikMainPage dralevikMainPage1)
                {
                    
                    if (dralevikMainPage1.CanRedirect(type))
                    {
                        _selectInitialTabAction = () =>
                        {
                            // Re-runs every check when invoked later, so the page state at that
                            // moment decides the path.
                            SetSelectedTab(type, data);
                        };
                        IsSelectedTabChanged = true;
                    }
                }
                else
                {
                    // Another page is on top. With IgnorePopToRootPage set and a DralevikMainPage
                    // at the root, the tab is switched underneath without popping and without the
                    // loading check.
                    if (IgnorePopToRootPage)
                    {
                        mainPage = navigationPage.RootPage;
                        if (mainPage is DralevikMainPage dralevikMainPage1Root)
                        {
                            DeviceExtensions.InvokeOnMainThreadIfRequired(() =>
                            {
                                _selectTabTryNumber = 0;
                                dralevikMainPage1Root.RedirectToTab(type, data);
                                ResetToDefaultState();
                            });

                            return;
                        }
                    }

                    // Otherwise the stack is popped to the root and the request repeated. With an
                    // empty stack, each attempt logs an error and bumps the counter. The 21st
                    // logged attempt (Deep = 20, counter 21) ends the retries.
                    DeviceExtensions.InvokeOnMainThreadIfRequired(async () =>
                    {
                        if (navigationPage.Navigation.NavigationStack?.Count > 0)
                        {
                            var navigationService = DependencyService.Container.Resolve<Interfaces.Services.INavigationService>();
                            await navigationService.NavigateToRootAsync();
                        }
                        else
                        {
                            var message = "TabbedPageHelper Impossible.";
                            var analyticParams = new Dictionary<string, string>
                                    {
                                        { "Type", navigationPage.CurrentPage?.GetType().ToString() ?? "empty" },
                                        { "Deep", $"{_selectTabTryNumber++}" },
                                        { "IsLoading", $"{App.IsLoading}" },
                                        { "IsAppRun", $"{App.IsAppRun}" },
                                        { "AnimationShown", $"{App.IsAppAnimationShown}" },
                                        { "Target", $"{type}" },
                                    };
                            AnalyticsService.TrackError(message, analyticParams);
                            if (_selectTabTryNumber > 20)
                            {
                                return;
                            }
                        }

                        // Runs after the pop to root or after a logged empty-stack attempt, and
                        // sends the new page state through the same checks.
                        SetSelectedTab(type, data);
                    });
                }
            }
#pragma warning restore SA1118, SA1117 
        }

        public void SelectMainTab()
        {
            SetSelectedTab(TabType.Home);
        }

        /// <summary>
        /// Called only after a redirect, so a later SelectInitialTab selects Home again and
        /// IgnorePopToRootPage is cleared for the next request.
        /// </summary>
        private void ResetToDefaultState()
        {
            _selectInitialTabAction = SelectMainTab;
            IsSelectedTabChanged = false;
            IgnorePopToRootPage = false;
        }
    }
}
