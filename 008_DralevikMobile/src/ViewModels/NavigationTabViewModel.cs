/*
 * Keeps a stack of tab view models that mirrors a native navigation stack inside one tab. The view
 * layer supplies the native steps as callbacks through SetNavigationActions. Each push or root
 * change sets the view model's back-reference to this object and resolves its tab with that view
 * model as BindingContext. Each pop trims the list after the native step runs. The first entry is
 * always the root.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.ViewModels.Base;
using Dralevik.Mobile.Tabs;

namespace Dralevik.Mobile.ViewModels
{
    public class NavigationTabViewModel : BaseTabViewModel, ITabRedirectionAwareAsync
    {
        private Action<BaseTab, bool> _setRootAction;
        private Action<BaseTab> _pushAction;
        private Action _popAction;
        private Action _popToRootAction;
        private Action _removePrevious;
        /// <summary>
        /// Never empty once constructed, so RootTabViewModel and CurrentTabViewModel always have an
        /// element.
        /// </summary>
        private List<BaseTabViewModel> _viewModelStack;

        public BaseTabViewModel RootTabViewModel => _viewModelStack.First();

        public BaseTabViewModel CurrentTabViewModel => _viewModelStack.Last();

        public IReadOnlyList<BaseTabViewModel> ViewModelStack => _viewModelStack;

        public NavigationTabViewModel(BaseTabViewModel rootTabViewModel)
            : base(rootTabViewModel.Type)
        {
            Title = rootTabViewModel.Title;
            // At this point no callbacks are set yet, so SetRoot only records the root and skips
            // the native step.
            SetRoot(rootTabViewModel);
        }

        /// <summary>
        /// Must be called before Push, Pop, PopToRoot or RemovePrevious can change the native
        /// stack, because those invoke their callbacks without a null check.
        /// </summary>
        public void SetNavigationActions(Action<BaseTab, bool> setRootAction, Action<BaseTab> pushAction, Action popAction, Action popToRootAction, Action removePrevious)
        {
            _setRootAction = setRootAction;
            _pushAction = pushAction;
            _popAction = popAction;
            _popToRootAction = popToRootAction;
            _removePrevious = removePrevious;
        }

        public void SetRoot(BaseTabViewModel tabViewModel)
        {
            tabViewModel.NavigationTabViewModel = this;
            // Replaces the whole stack, so any pages pushed earlier are dropped from the list.
            _viewModelStack = new List<BaseTabViewModel>
            {
                tabViewModel
            };

            if (_setRootAction != null)
            {
                var tab = DependencyService.Container.ResolveTabForViewModel(tabViewModel);
                tab.BindingContext = tabViewModel;
                _setRootAction.Invoke(tab, true);
            }
        }

        public void Push(BaseTabViewModel tabViewModel)
        {
            tabViewModel.NavigationTabViewModel = this;

            _viewModelStack.Add(tabViewModel);

            var tab = DependencyService.Container.ResolveTabForViewModel(tabViewModel);
            tab.BindingContext = tabViewModel;
            _pushAction.Invoke(tab);
        }

        public void Pop()
        {
            // The root is never popped, and a stack holding only the root ignores the call.
            if (_viewModelStack.Count > 1)
            {
                _popAction.Invoke();

                _viewModelStack.Remove(CurrentTabViewModel);
            }
        }

        public void PopToRoot()
        {
            if (_viewModelStack.Count > 1)
            {
                _popToRootAction.Invoke();
                
                // The initializer reads RootTabViewModel from the old list before the field is
                // reassigned.
                _viewModelStack = new List<BaseTabViewModel>
                {
                    RootTabViewModel
                };
            }
        }

        /// <summary>
        /// Removes entries just below the current one, keeping both the root and the current entry.
        /// Example: [R, A, B, C] with tabsCount 1 becomes [R, A, C]. With tabsCount 5 it becomes
        /// [R, C] and then stops, because only two entries remain. A zero or negative tabsCount
        /// removes nothing.
        /// </summary>
        public void RemovePrevious(int tabsCount)
        {
            while (_viewModelStack.Count > 2 && tabsCount-- > 0)
            {
                _removePrevious.Invoke();
                _viewModelStack.Remove(_viewModelStack[_viewModelStack.Count - 2]);
            }
        }

        /// <summary>
        /// Redirect data goes only to the root view model, and only if it implements the interface.
        /// Otherwise it is dropped.
        /// </summary>
        public void OnRedirectingTo(object data)
        {
            if (RootTabViewModel is ITabRedirectionAwareAsync redirectionAwareViewModel)
            {
                redirectionAwareViewModel.OnRedirectingTo(data);
            }
        }
    }
}
