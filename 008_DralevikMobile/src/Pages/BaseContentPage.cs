/*
 * Base page for the app's content pages. The constructor takes a default screen name from
 * ScreenNameAttribute and hides the navigation bar. In the Application context it applies
 * safe-area padding, and in any other context it loads the share-extension styles. Appearing,
 * disappearing, popping and lock-screen notifications go to a BasePageViewModel found in the
 * BindingContext, and that model's Initialize runs only on the first appearance. The keyboard
 * methods just raise KeyboardActionChanged or TrackKeyboardStateCanChange for subscribers. AddView
 * lays a view over a Grid content with negative margins, and it relies on _initialBottomPadding,
 * which OnAppearing records.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Effects;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.ViewModels.Base;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Page = Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page;
using NavigationPage = Xamarin.Forms.NavigationPage;
using DependencyService = Dralevik.Mobile.Services.DependencyService;

namespace Dralevik.Mobile.Pages
{
    public abstract class BaseContentPage : ContentPage
    {
	    /// <summary>
	    /// Padding.Bottom as of the latest OnAppearing. AddView uses this stored value instead of
	    /// the live Padding.Bottom for the bottom margin, and it stays 0 until the page first
	    /// appears.
	    /// </summary>
	    private double _initialBottomPadding;

		/// <summary>
		/// Extra top offset, chosen per platform through DeviceExtensions.OnPlatform, that AddView
		/// adds only when a popup does not expand vertically.
		/// </summary>
		private const int TopSpacingForBluredPopup = 30;

		/// <summary>
		/// Guards the one-time BasePageViewModel.Initialize call in OnAppearing.
		/// </summary>
		private bool _isInitialized;

		public event EventHandler<KeyboardState> KeyboardActionChanged;

		public event EventHandler<bool> TrackKeyboardStateCanChange;

		protected BasePageViewModel BasePageViewModel => BindingContext as BasePageViewModel;

		public virtual bool TrackKeyboardState => false;

		public virtual bool TrackLockScreenState => false;

		public string ScreenName { get; set; }

		public BaseContentPage(RuntimeContext context = RuntimeContext.Application, SaveAreaType saveAreaType = SaveAreaType.AllSides)
        {
	        // The attribute name is only a default, because OnBindingContextChanged replaces it
	        // when the view model carries a non-empty PageName.
	        if (GetType().IsDefined(typeof(ScreenNameAttribute), false))
	        {
		        ScreenName = ((ScreenNameAttribute)GetType().GetCustomAttribute(typeof(ScreenNameAttribute)))?.Name;
			}

            NavigationPage.SetBackButtonTitle(this, string.Empty);
            NavigationPage.SetHasNavigationBar(this, false);

            this.On<iOS>()
                .SetPreferredStatusBarUpdateAnimation(UIStatusBarAnimation.Fade);

            // Safe-area handling needs IDeviceInfoService from the container, so it runs only in
            // the Application context. Other contexts instead get the share-extension resource
            // dictionary.
            if (context == RuntimeContext.Application)
            {
                IDeviceInfoService deviceInfoService = DependencyService.Container.Resolve<IDeviceInfoService>();
                Thickness safeArea = deviceInfoService.GetSafeArea();

                // JustTop pads only by the device's top inset. AllSides turns on the iOS safe area
                // and adds SafeAreaPaddingEffect. Any other value leaves Padding untouched.
                switch (saveAreaType)
                {
                    case SaveAreaType.JustTop:
                        Padding = new Thickness(0, safeArea.Top, 0, 0);
                        break;
                    case SaveAreaType.AllSides:
                        this.On<iOS>().SetUseSafeArea(true);
                        Effects.Add(new SafeAreaPaddingEffect());
                        break;
                }
            }
            else
            {
                Resources = ShareExtensionStylesHelper.Instance.GetAll();
            }

            BackgroundColor = Color.White;
        }

        /// <summary>
        /// Raises TrackKeyboardStateCanChange with true and does nothing else, so any real keyboard
        /// subscription is left to the handlers.
        /// </summary>
        public void SubscribeKeyboardEvents()
        {
            TrackKeyboardStateCanChange?.Invoke(this, true);
        }

        public void UnsubscribeKeyboardEvents()
        {
            TrackKeyboardStateCanChange?.Invoke(this, false);
        }

        public virtual void AddView(View view, bool needToExpandHorizontaly = true, bool needToExpandVertically = true)
        {
            // Popups can only be overlaid on a Grid, and any other Content type throws below.
            Grid mainLayout = Content as Grid;

            if (mainLayout != null)
            {
                int topOffset = 0;
                // With several rows, a vertically expanding view spans all of them. Otherwise it
                // starts at row 1 and skips the first and last rows, so 5 rows give Row 1 and
                // RowSpan 3.
                if (mainLayout.RowDefinitions != null && mainLayout.RowDefinitions.Count > 1)
                {
                    if (needToExpandVertically)
                    {
                        Grid.SetRowSpan (view, mainLayout.RowDefinitions.Count);
                    }
                    else
                    {
                        topOffset += DeviceExtensions.OnPlatform(TopSpacingForBluredPopup, 0);
                        Grid.SetRow (view, 1);
                        Grid.SetRowSpan (view, mainLayout.RowDefinitions.Count - 2);
                    }
                }

                if (mainLayout.ColumnDefinitions != null
                    && mainLayout.ColumnDefinitions.Count > 1
                    && needToExpandHorizontaly)
                {
                    Grid.SetColumnSpan (view, mainLayout.ColumnDefinitions.Count);
                }

                // Negative margins cancel both the grid's and the page's padding so the view
                // reaches the page edges. For example, a page Padding.Left of 10 and a grid
                // Padding.Left of 5 give a left margin of -15.
                view.Margin = new Thickness(-mainLayout.Padding.Left - Padding.Left,
                    -mainLayout.Padding.Top - Padding.Top + topOffset,
                    -mainLayout.Padding.Right - Padding.Right,
                    -mainLayout.Padding.Bottom - _initialBottomPadding);
                mainLayout.Children.Add (view);
            }
            else
            {
                throw new InvalidOperationException("Parent layout of 'BaseContentPage' for popup 'view' should be 'Grid'");
            }
        }

        public virtual void OnPopped()
        {
            BasePageViewModel?.OnPopped();
        }

        /// <summary>
        /// A non-empty PageName on the view model first overrides ScreenName. PageName is then
        /// rewritten through GetScreenName, which receives the old value.
        /// </summary>
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            if (BasePageViewModel != null)
            {
                if (!string.IsNullOrEmpty(BasePageViewModel.PageName))
                {
                    ScreenName = BasePageViewModel.PageName;
                }

                BasePageViewModel.PageName = this.GetScreenName(ScreenType.Screen, null, BasePageViewModel.PageName);
            }
        }

        protected override void OnAppearing()
        {
	        base.OnAppearing();

	        this.TrackScreenName(ScreenType.Screen, null, null);

	        // Initialize runs once per page instance, before the first OnAppearing call on the
	        // view model.
	        if (!_isInitialized)
	        {
		        _isInitialized = true;
		        BasePageViewModel?.Initialize();
			}
                
            BasePageViewModel?.OnAppearing();
            // Recorded after the view model's OnAppearing, so AddView sees the padding as it
            // stands once the page has appeared.
            _initialBottomPadding = Padding.Bottom;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            BasePageViewModel?.OnDisappearing();
        }

		protected virtual void TrackClickEvent(string elementName, string sectionName = null, IDictionary<string, string> args = null, string pageName = null)
		{
			// A non-empty pageName is stored on the view model before tracking, so it remains the
			// PageName for later events too.
			if (!string.IsNullOrEmpty(pageName) && BasePageViewModel != null)
			{
				BasePageViewModel.PageName = pageName;
			}

			BasePageViewModel?.TrackClickEvent(elementName, sectionName, args);
		}

        /// <summary>
        /// The four keyboard methods only raise KeyboardActionChanged with the matching state. They
        /// are virtual so subclasses can react directly.
        /// </summary>
        public virtual void KeyboardWillShow()
        {
            KeyboardActionChanged?.Invoke(this, KeyboardState.KeyboardWillShow);
        }

        public virtual void KeyboardDidShow()
        {
            KeyboardActionChanged?.Invoke(this, KeyboardState.KeyboardDidShow);
        }

        public virtual void KeyboardWillHide()
        {
            KeyboardActionChanged?.Invoke(this, KeyboardState.KeyboardWillHide);
        }

        public virtual void KeyboardDidHide()
        {
            KeyboardActionChanged?.Invoke(this, KeyboardState.KeyboardDidHide);
        }

        public virtual void ScreenLocked()
        {
            // The lock notification reaches the view model's OnLockScreen through
            // ScreenLockedExecute.
            ScreenLockedExecute();
        }

        private void ScreenLockedExecute()
        {
            BasePageViewModel?.OnLockScreen();
        }
    }
}
