/*
 * Hosts a bottom-tab shell: each child view model of MainViewModel gets a lazily created tab view
 * and a tab button, with the first five buttons in the grid's bottom row and any others in the
 * navigation bar. ShowTab switches tabs by tracking the current index, forwarding the active tab's
 * property changes to the view model and initializing each tab on first display. The view model
 * calls back through actions assigned in OnBindingContextChanged for back navigation and for
 * closing the launch and initializing animations. A "mcbnvu" message, subscribed in OnAppearing
 * and removed in OnDisappearing, hides or shows the bottom bar for the current tab.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Dralevik.Mobile.Controls;
using Dralevik.Mobile.Effects;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Interfaces.Platform;
using Dralevik.Mobile.Pages;
using Dralevik.Mobile.Popups.Base;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.Tabs;
using Dralevik.Mobile.ViewModels;
using Dralevik.Mobile.ViewModels.Base;
using Dralevik.Mobile.ViewModels.Details;
using Dralevik.Mobile.ViewModels.Tabs;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using NavigationPage = Xamarin.Forms.NavigationPage;
using DependencyService = Dralevik.Mobile.Services.DependencyService;

namespace Dralevik.Mobile
{
	public partial class DralevikMainPage : BaseStartPage
	{
		#region Fields

		/// <summary>
		/// Indexes of tabs whose Initialize has already run, so ShowTab initializes each tab only
		/// on its first display.
		/// </summary>
		private readonly List<int> _initializedTabs;

		/// <summary>
		/// Per-tab flag keyed by tab index, true when the bottom bar is hidden; InitTabs seeds
		/// every index with false and the "mcbnvu" message updates the current one.
		/// </summary>
		private readonly Dictionary<int, bool> _tabsBottomNavigationVisibility;

		/// <summary>
		/// -1 means no tab has been shown yet; several methods check for it before indexing _tabs.
		/// </summary>
		private int _currentTabIndex;

		/// <summary>
		/// Lazy so a tab view is resolved and added to MainLayout only when its Value is first
		/// read.
		/// </summary>
		private List<Lazy<BaseTab>> _tabs;

		private List<BottomTabButton> _tabButtons;

		private BoxView _blurView;

		#endregion

		#region Properties

		/// <summary>
		/// Reading Value here creates the current tab if it does not exist yet.
		/// </summary>
		internal BaseTab CurrentTab => _tabs?.ElementAtOrDefault(_currentTabIndex)?.Value;

		internal BottomTabButton ActiveTabButton => _tabButtons?.ElementAtOrDefault(_currentTabIndex);

		protected MainViewModel ViewModel => BindingContext as MainViewModel;

		public override bool TrackKeyboardState => CurrentTab?.TrackKeyboardState ?? false;

		#endregion

		#region Constructors

		public DralevikMainPage() : base(SaveAreaType.AllSides)
		{
			_initializedTabs = new List<int>();
			_tabsBottomNavigationVisibility = new Dictionary<int, bool>();
			_currentTabIndex = -1;

			NavigationPage.SetHasNavigationBar(this, false);

			InitializeComponent();

			IsTapToCloseEnable = false;

			ShowLaunchAnimationIfNeeded(MainLayout);

			// A nonzero bottom safe-area inset turns off the iOS safe area, so the page sets its
			// own bottom row height (86 or 56 by platform) and top padding (40 or 0 by platform).
			if (DeviceInfoService.GetSafeArea().Bottom != 0)
			{
				On<iOS>().SetUseSafeArea(false);

				BottomBarRow.Height = DeviceExtensions.OnPlatform(86, 56);
				Padding = DeviceExtensions.OnPlatform(new Thickness { Top = 40 }, 0);
			}

			InitializeResources();
		}

		#endregion

		#region Overrides

		protected override void OnBindingContextChanged()
		{
			base.OnBindingContextChanged();

			// Requires a MainViewModel binding context, because ViewModel is a plain cast result.
			ViewModel.CloseLaunchViewAction = OnCloseLaunchView;
			ViewModel.TryGoBackAction = TryGoBackAction;
			ViewModel.CloseInitializingAnimation = OnCloseInitializingAnimation;
		}

		#endregion

		#region Private & Protected methods

		/// <summary>
		/// Returns true only when the current tab can go back and its binding context is a
		/// NavigationTabViewModel that gets popped; in every other case it moves the app to the
		/// background and returns false.
		/// </summary>
		protected bool TryGoBackAction()
		{
			if (_currentTabIndex != -1 && _tabs != null && _tabs[_currentTabIndex].Value.CanGoBack)
			{
				if (_tabs[_currentTabIndex].Value.BindingContext is NavigationTabViewModel navigationTabViewModel)
				{
					navigationTabViewModel.Pop();
					return true;
				}
			}

			DependencyService.Container.Resolve<IApplicationLifecycleManager>().MoveToBackground();

			return false;
		}

		protected override void OnDisappearing()
		{
			base.OnDisappearing();
			
			// Passes OnDisappearing only to tabs whose root view model is one of the three listed
			// types, then drops the subscription made in OnAppearing.
			NavigationBar.Dispose();

			if (_tabs != null && _currentTabIndex != -1)
			{
				if (_tabs[_currentTabIndex].Value.BindingContext is NavigationTabViewModel navigationTabViewModel)
				{
					if (navigationTabViewModel.RootTabViewModel is MyItemsViewModel
					    || navigationTabViewModel.RootTabViewModel is HomeTabViewModel
                        || navigationTabViewModel.RootTabViewModel is MyItemsEmptyStateTabViewModel)
					    _tabs[_currentTabIndex].Value.OnDisappearing();
				}
			}

			MessagingCenter.Unsubscribe<BaseNavigationViewModel, bool>(this, "mcbnvu");
		}

		#endregion

		#region Public methods

		/// <summary>
		/// True only when a child view model of the requested tab type exists.
		/// </summary>
		public bool CanRedirect(TabType type)
			=> ViewModel?.ChildrenViewModels != null && ViewModel.ChildrenViewModels.Any(vm => vm.Type == type);

		/// <summary>
		/// Selects the first tab of the type as a non-tap switch, so no click event is tracked and
		/// re-selecting the current tab skips OnSilentAppearing.
		/// </summary>
		public void RedirectToTab(TabType type, object redirectData)
		{
			var index = ViewModel?.ChildrenViewModels?.FindIndex(vm => vm.Type == type) ?? -1;

			if (index != -1)
			{
				ShowTab(index, false);
				// With _tabs null the lifted comparison is false; null redirectData is never
				// forwarded.
				if (index < _tabs?.Count && redirectData != null && _tabs[index].Value.BindingContext is ITabRedirectionAwareAsync tabRedirectionAware)
				{
					tabRedirectionAware.OnRedirectingTo(redirectData);
				}
			}
		}

		/// <summary>
		/// Builds the tabs once; later calls do nothing because _tabs is already set.
		/// </summary>
		public void InitializeTabs()
		{
			if (_tabs == null)
			{
				InitTabs();
			}
		}

		#endregion

		#region Life cycle methods

		/// <summary>
		/// With a launch view, the task completes with true only after OnAnimationEndedAsync;
		/// without one it completes with false at once, so awaiting code is not left waiting.
		/// </summary>
		private void OnCloseLaunchView(TaskCompletionSource<bool> animationFinished)
		{
			var launchAnimationView = GetLaunchAnimationView();
			if (launchAnimationView != null)
			{
				FinishLaunchAnimation(async () =>
				{
					await OnAnimationEndedAsync();

					animationFinished?.TrySetResult(true);
                    
                    // Brings the navigation bar and then any popups above the content added during
                    // the animation.
                    MainLayout.RaiseChild(NavigationBar);

					RaiseAllAddedPopups();
				});
			}
			else
			{
				animationFinished?.TrySetResult(false);
			}
		}

		private void InitializeResources()
		{
			Resources = ApplicationStylesHelper.Instance.GetAll();
		}

		/// <summary>
		/// Re-enables tap-to-close and removes the initializing animation view on the main thread.
		/// </summary>
		private void OnCloseInitializingAnimation()
		{
			IsTapToCloseEnable = true;
			DeviceExtensions.InvokeOnMainThreadIfRequired(() =>
			{
				MainLayout.Children.Remove(InitializingAnimation);
			});
		}

        /// <summary>
        /// Command target for tab button taps: records a click event naming the new screen and the
        /// previous screen, then switches with isButtonTap true.
        /// </summary>
        private void ShowTab(int index)
        {
	        var tab = _tabs?[index]?.Value;
	        if (tab != null)
	        {
		        // For a NavigationTab the screen name comes from its inner current page, not the
		        // container.
		        var screenName = tab is NavigationTab navigationTab
			        ? navigationTab.CurrentTab.GetScreenName(ScreenType.Screen)
			        : tab.GetScreenName(ScreenType.Screen);

		        var oldScreenName = _tabs[_currentTabIndex].Value is NavigationTab currentTab
			        ? currentTab.CurrentTab.GetScreenName(ScreenType.Screen)
			        : _tabs[_currentTabIndex].Value.GetScreenName(ScreenType.Screen);
				
				// ActiveTabButton still points at the previously selected button here, because
				// _currentTabIndex changes only inside the ShowTab call below.
				var headerType = NavigationBar.Children.Contains(ActiveTabButton)
                    ? "header"
                    : "footer";
                
		        TrackClickEvent(screenName, headerType, pageName: oldScreenName);
	        }

	        ShowTab(index, true);
        }

		private void ShowTab(int index, bool isButtonTap)
		{
			// Builds tabs on demand when a redirect arrives before InitializeTabs.
			if (_tabs == null)
			{
				InitTabs();
			}

			var tab = _tabs[index].Value;

            // A tab titled like the notifications tab (case-insensitive, current culture) gets a
            // gray navigation bar and status bar; any other tab gets white, with a transparent
            // status bar on one platform.
            var tabBar = string.Equals(tab.Title, AppResources.MainNotificationsTabTitle, StringComparison.CurrentCultureIgnoreCase);
            
			NavigationBar.BackgroundColor = tabBar
                ? ResourcesHelper.GetResource<Color>("KarmaGrayBackgroundColor")
                : Color.White;

            DeviceInfoService.SetStatusBarColor(tabBar ? ResourcesHelper.GetResource<Color>("KarmaGrayBackgroundColor") : DeviceExtensions.OnPlatform(() => Color.Transparent, () => Color.White), true);
            
			// On a real switch, the old tab is popped, unhooked, deselected, sent OnDisappearing
			// and hidden, while the new tab is hooked, shown and initialized once.
			if (_currentTabIndex != index)
			{
				if (_currentTabIndex != -1)
				{
					_tabs[_currentTabIndex].Value.OnPopped();
				}

				ViewModel.Title = tab.Title;
				ViewModel.CanGoBack = tab.CanGoBack;
				tab.PropertyChanged += CurrentTabOnPropertyChanged;
				tab.IsVisible = true;

				if (_currentTabIndex != -1)
				{
					_tabs[_currentTabIndex].Value.PropertyChanged -= CurrentTabOnPropertyChanged;
					_tabButtons[_currentTabIndex].UpdateTabButtonState(false);
					_tabs[_currentTabIndex].Value.OnDisappearing();
					_tabs[_currentTabIndex].Value.IsVisible = false;
				}

				_currentTabIndex = index;

				if (!_initializedTabs.Contains(index))
				{
					tab.Initialize();
					_initializedTabs.Add(index);
				}

				_tabButtons[_currentTabIndex].UpdateTabButtonState(true);
				tab.OnAppearing();
			}
			else if (isButtonTap)
			{
				tab.OnSilentAppearing();
			}

			// These steps run on every call, even when the index did not change.
			SetNavigationBar();
			// Puts the tab beneath the other grid children so buttons, blur, bars and popups stay
			// on top.
			MainLayout.LowerChild(tab);
			// Restores the bottom bar state stored for this tab, for example 0 height if it hid
			// the bar earlier.
			SetBottomNavigationVisibility(_tabsBottomNavigationVisibility[_currentTabIndex]);
		}

		private void InitTabs()
		{
			_tabs = new List<Lazy<BaseTab>>();
			_tabButtons = new List<BottomTabButton>();

			//init blur for bottom navigation bar
			
			for (var i = 0; i < ViewModel.ChildrenViewModels.Count; i++)
			{
				var bindingContext = ViewModel.ChildrenViewModels[i];

				// Each lambda captures its own bindingContext, so a tab is built for its own view
				// model whenever it is first read.
				_tabs.Add(new Lazy<BaseTab>(() =>
				{
					var tab = DependencyService.Container.ResolveTabForViewModel(bindingContext);
					tab.IsVisible = false;

					if (tab is NavigationTab navigationTab)
					{
						if (bindingContext is NavigationTabViewModel baseNavigationViewModel)
						{
							// A NavigationTab gets a root tab resolved for RootTabViewModel before
							// the navigation tab gets its own binding context.
							var rootTab = DependencyService.Container.ResolveTabForViewModel(baseNavigationViewModel.RootTabViewModel);
							rootTab.BindingContext = baseNavigationViewModel.RootTabViewModel;
							navigationTab.SetRoot(rootTab, false);
						}
					}

					// Placed in row 1 spanning five columns and two rows, so the tab extends under
					// the bottom bar row behind the blur and buttons.
					MainLayout.Children.Add(tab, 0, 1);
					Grid.SetColumnSpan(tab, 5);
					Grid.SetRowSpan(tab, 2);
					tab.BindingContext = bindingContext;
					return tab;
				}));

				_tabsBottomNavigationVisibility.Add(i, false);

				// The blur view is created on the first iteration only and reused afterwards.
				if (_blurView == null)
				{
					_blurView = new BoxView
					{
						BackgroundColor = DeviceExtensions.OnPlatform(Color.Transparent, Color.White),
						HorizontalOptions = LayoutOptions.Fill,
						VerticalOptions = LayoutOptions.Fill,
						Opacity = DeviceExtensions.OnPlatform(1d, 0.96)
					};

					_blurView.Effects.Add(new BlurEffect());
					BlurEffect.SetBlurStyle(_blurView, BlurStyle.Prominent);
					BlurEffect.SetBlurAmount(_blurView, 1);
				}

				// Covers columns 0 to 4 of row 2, the bottom bar row (right and bottom bounds
				// exclusive).
				MainLayout.Children.Add(_blurView, 0, 5, 2, 3);

				var tabIcon = TabButtonFactory.Create(bindingContext.Type);
				tabIcon.BindingContext = bindingContext;
				// Tapping the button passes its index i to ShowTab(int).
				tabIcon.CommandParameter = i;
				tabIcon.Command = new Command<int>(ShowTab);
				// For example, the title "My Items" gives "MyItemsTabButton".
				tabIcon.AutomationId = (bindingContext.Title + "TabButton").Replace(" ", "");
				_tabButtons.Add(tabIcon);

				//this view model hasn't localizable title, so we don't need to bind it
				if (!(bindingContext is WalletViewModel))
				    tabIcon.SetBinding(BottomTabButton.TitleProperty, new Binding(nameof(BaseTabViewModel.Title), BindingMode.OneTime));

				// Indexes 0 to 4 take the five bottom-row columns; index 5 and above are restyled
				// for the navigation bar and added there.
				if (i < 5)
				{
					MainLayout.Children.Add(tabIcon, i, 2);
				}
				else
				{
					tabIcon.SetupForNavigationBar();
					NavigationBar.Children.Add(tabIcon);
				}
			}

			// Keeps the launch animation above the tab buttons and blur view just added.
			var launchAnimationView = GetLaunchAnimationView();
			if (launchAnimationView != null)
			{
				MainLayout.RaiseChild(launchAnimationView);
			}
		}

		private void RaiseAllAddedPopups()
		{
			var popups = MainLayout.Children.OfType<BasePopup<PopupResult>>().ToList();
			foreach (var popup in popups)
			{
				MainLayout.RaiseChild(popup);
			}
		}

		/// <summary>
		/// Mirrors the current tab's Title and CanGoBack into the view model and rebuilds the
		/// navigation bar when the custom bar changes.
		/// </summary>
		private void CurrentTabOnPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == BaseTab.TitleProperty.PropertyName)
			{
				ViewModel.Title = _tabs[_currentTabIndex].Value.Title;
				return;
			}

			if (e.PropertyName == BaseTab.CanGoBackProperty.PropertyName)
			{
				ViewModel.CanGoBack = _tabs[_currentTabIndex].Value.CanGoBack;
				return;
			}

			if (e.PropertyName == BaseTab.CustomNavigationBarProperty.PropertyName)
			{
				SetNavigationBar();
				return;
			}
		}

		/// <summary>
		/// A tab with a CustomNavigationBar gets it in row 0 across five columns, replacing any
		/// other CustomNavigationBarView, and the shared NavigationBar is hidden; otherwise any
		/// custom bar is removed and NavigationBar is shown.
		/// </summary>
		private void SetNavigationBar()
		{
			NavigationBar.IsVisible = _tabs[_currentTabIndex].Value.CustomNavigationBar != null;

			if (_tabs[_currentTabIndex].Value.CustomNavigationBar != null)
			{
				var customNavBar = _tabs[_currentTabIndex].Value.CustomNavigationBar;
				var oldCustomNavBar = MainLayout.Children.FirstOrDefault(x => x is CustomNavigationBarView && x != customNavBar);
				if (oldCustomNavBar != null)
				{
					MainLayout.Children.Remove(oldCustomNavBar);
				}

				if (!MainLayout.Children.Contains(customNavBar))
				{
					MainLayout.Children.Add(customNavBar, 0, 0);
					Grid.SetColumnSpan(customNavBar, 5);
				}

				NavigationBar.IsVisible = false;
			}
			else
			{
				if (!NavigationBar.IsVisible)
				{
					var currentCustomNavBar = MainLayout.Children.FirstOrDefault(x => x is CustomNavigationBarView);
					if (currentCustomNavBar != null)
					{
						MainLayout.Children.Remove(currentCustomNavBar);
					}

					NavigationBar.IsVisible = true;
				}
			}
		}

		/// <summary>
		/// Height 0 when hidden; otherwise 86 or 56 by platform on devices with a bottom inset, and
		/// 56 elsewhere.
		/// </summary>
		private void SetBottomNavigationVisibility(bool isHidden)
		{
			var safeArea = DeviceInfoService.GetSafeArea();
			BottomBarRow.Height = isHidden ? 0 : safeArea.Bottom != 0 ? DeviceExtensions.OnPlatform(86, 56) : 56;
		}

		#endregion

		#region Life cycle methods

		protected override void OnAppearing()
		{
			base.OnAppearing();

			// Like OnDisappearing, but NotificationsViewModel roots also receive OnAppearing.
			if (_tabs != null && _currentTabIndex != -1)
			{
				if (_tabs[_currentTabIndex].Value.BindingContext is NavigationTabViewModel navigationTabViewModel)
				{
					if (navigationTabViewModel.RootTabViewModel is MyItemsViewModel
					    || navigationTabViewModel.RootTabViewModel is HomeTabViewModel
					    || navigationTabViewModel.RootTabViewModel is MyItemsEmptyStateTabViewModel
					    || navigationTabViewModel.RootTabViewModel is NotificationsViewModel)
						_tabs[_currentTabIndex].Value.OnAppearing();
				}
			}
			NavigationBar.UpdateBackButtonSubscribe();
            
			// The argument is stored for the current tab and applied at once, so returning to that
			// tab later restores the same bar state.
			MessagingCenter.Subscribe<BaseNavigationViewModel, bool>(this, "mcbnvu", (sender, arg) =>
			{
				_tabsBottomNavigationVisibility[_currentTabIndex] = arg;
				SetBottomNavigationVisibility(arg);
			});
		}

		#endregion
	}
}
