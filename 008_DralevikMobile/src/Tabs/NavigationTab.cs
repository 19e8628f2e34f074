using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.ViewModels;
using Xamarin.Forms;

namespace Dralevik.Mobile.Tabs
{
    /// <summary>
    /// Hosts a stack of tabs inside one bottom-bar slot. NavigationTabViewModel decides what is
    /// pushed and popped; this view stacks the tab views, shows only the top one and forwards the
    /// lifecycle calls to it. Title, CanGoBack and the custom navigation bar mirror the top tab.
    /// </summary>
    public class NavigationTab : BaseTab
    {
        private readonly Grid _container;
        private readonly List<BaseTab> _tabs = new List<BaseTab>();

        private NavigationTabViewModel ViewModel => BindingContext as NavigationTabViewModel;

        public BaseTab CurrentTab => _tabs.LastOrDefault();

        public override bool TrackKeyboardState => CurrentTab?.TrackKeyboardState ?? false;

        public NavigationTab()
        {
            _container = new Grid
            {
                RowSpacing = 0,
                ColumnSpacing = 0
            };

            Content = _container;
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            ViewModel?.SetNavigationActions(SetRoot, Push, Pop, PopToRoot, RemovePrevious);

            // The base binds Title and CanGoBack to the view model; the top tab's values win.
            UpdateFromCurrentTab();
        }

        /// <summary>
        /// Replaces the whole stack with one tab. isShown is true when the stack is swapped while
        /// the tab is on screen, so the new root is initialized and appears at once.
        /// </summary>
        public void SetRoot(BaseTab tab, bool isShown)
        {
            foreach (var oldTab in _tabs)
            {
                oldTab.PropertyChanged -= OnCurrentTabPropertyChanged;
                oldTab.OnPanUpdated -= OnTabPanUpdated;
                oldTab.OnRemoved();
                _container.Children.Remove(oldTab);
            }

            _tabs.Clear();

            AddTab(tab);

            if (isShown && IsVisible)
            {
                tab.Initialize();
                tab.OnAppearing();
            }

            UpdateFromCurrentTab();
        }

        public void Push(BaseTab tab)
        {
            var previousTab = CurrentTab;

            if (previousTab != null)
            {
                previousTab.PropertyChanged -= OnCurrentTabPropertyChanged;
                previousTab.OnDisappearing();
                previousTab.IsVisible = false;
            }

            AddTab(tab);

            tab.OnPanUpdated += OnTabPanUpdated;
            tab.OnAdded();
            tab.Initialize();
            tab.OnAppearing();

            UpdateFromCurrentTab();
        }

        public void Pop()
        {
            if (_tabs.Count < 2)
            {
                return;
            }

            RemoveTopTab();

            var tab = CurrentTab;
            tab.IsVisible = true;
            tab.OnAppearing();

            UpdateFromCurrentTab();
        }

        public void PopToRoot()
        {
            if (_tabs.Count < 2)
            {
                return;
            }

            while (_tabs.Count > 1)
            {
                RemoveTopTab();
            }

            var root = CurrentTab;
            root.IsVisible = true;
            root.OnAppearing();

            UpdateFromCurrentTab();
        }

        /// <summary>
        /// Drops the tab just below the top one; the view model keeps the root and the top.
        /// </summary>
        public void RemovePrevious()
        {
            if (_tabs.Count < 3)
            {
                return;
            }

            var previousTab = _tabs[_tabs.Count - 2];
            _tabs.Remove(previousTab);

            previousTab.OnPanUpdated -= OnTabPanUpdated;
            previousTab.OnRemoved();
            _container.Children.Remove(previousTab);
        }

        public override void Initialize()
        {
            base.Initialize();
            CurrentTab?.Initialize();
        }

        public override void OnAppearing()
        {
            CurrentTab?.OnAppearing();
        }

        public override void OnDisappearing()
        {
            CurrentTab?.OnDisappearing();
        }

        public override void OnSilentAppearing()
        {
            CurrentTab?.OnSilentAppearing();
        }

        public override void OnPopped()
        {
            CurrentTab?.OnPopped();
        }

        protected override void KeyboardStateChanged(KeyboardState state)
        {
            CurrentTab?.OnKeyboardStateChanged(this, state);
        }

        private void AddTab(BaseTab tab)
        {
            tab.SetNavigationTab(this);
            tab.IsVisible = true;
            tab.PropertyChanged += OnCurrentTabPropertyChanged;

            _tabs.Add(tab);
            _container.Children.Add(tab);
        }

        private void RemoveTopTab()
        {
            var tab = CurrentTab;
            _tabs.Remove(tab);

            tab.PropertyChanged -= OnCurrentTabPropertyChanged;
            tab.OnPanUpdated -= OnTabPanUpdated;
            tab.OnDisappearing();
            tab.OnPopped();
            tab.OnRemoved();
            _container.Children.Remove(tab);

            CurrentTab.PropertyChanged += OnCurrentTabPropertyChanged;
        }

        /// <summary>
        /// While the top tab is swiped to the right, the tab below it shows through.
        /// </summary>
        private void OnTabPanUpdated(object sender, double delta)
        {
            if (_tabs.Count > 1 && sender == CurrentTab)
            {
                _tabs[_tabs.Count - 2].IsVisible = delta > 0;
            }
        }

        private void OnCurrentTabPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (sender != CurrentTab)
            {
                return;
            }

            if (e.PropertyName == TitleProperty.PropertyName
                || e.PropertyName == CanGoBackProperty.PropertyName
                || e.PropertyName == CustomNavigationBarProperty.PropertyName)
            {
                UpdateFromCurrentTab();
            }
        }

        private void UpdateFromCurrentTab()
        {
            var tab = CurrentTab;
            if (tab == null)
            {
                return;
            }

            Title = tab.Title;
            CanGoBack = _tabs.Count > 1 || tab.CanGoBack;
            CustomNavigationBar = tab.CustomNavigationBar;
        }
    }
}
