/*
 * A base view for tabs. At construction it reads the screen size and safe area from the device
 * info service and binds Title and CanGoBack to the binding context. When a BaseTabViewModel is
 * the binding context, the lifecycle calls (Initialize, OnAppearing, OnDisappearing,
 * OnSilentAppearing, OnPopped) are forwarded to it. On iOS, OnAdded attaches a pan recognizer that
 * slides the view right with the finger when CanGoBack is true. A completed swipe past the
 * threshold pops through the view model of the tab set by SetNavigationTab, and OnRemoved detaches
 * the recognizer and resets the offset.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;

using Dralevik.Mobile.ViewModels;
using Dralevik.Mobile.ViewModels.Base;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Attributes;
using System.Reflection;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Controls;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.Interfaces.Services;

namespace Dralevik.Mobile.Tabs
{
    public abstract class BaseTab : ContentView
    {
        /// <summary>
        /// This is null whenever the binding context is not a BaseTabViewModel, and the
        /// null-conditional calls below then do nothing.
        /// </summary>
        private BaseTabViewModel ViewModel => BindingContext as BaseTabViewModel;

        public static readonly BindableProperty TitleProperty =
            BindableExtensions.Create<string, BaseTab>(nameof(Title), null, BindingMode.OneWay);

        public static readonly BindableProperty CanGoBackProperty =
            BindableExtensions.Create<bool, BaseTab>(nameof(CanGoBack), null, BindingMode.OneWay);

        public static readonly BindableProperty CustomNavigationBarProperty =
            BindableProperty.Create("CustomNavigationBar", typeof(View), typeof(BaseTab), null, BindingMode.OneWay);

        /// <summary>
        /// A completed pan must leave TranslationX above this value to count as a back swipe.
        /// </summary>
        private const int SWIPE_TO_POP_THRESHOLD = 75;

        protected NavigationTab NavigationTab { get; private set; }

        protected Size DeviceScreenSize { get; private set; }

        protected Thickness SaveArea { get; private set; }

        protected double BottomSpacing
        {
            get
            {
                // Adds the bottom safe-area inset to 60. For example, an inset of 34 gives 94, and
                // an inset of 0 gives 60.
                return 60 + SaveArea.Bottom;
            }
        }

        public string ScreenName { get; set; }

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value as string); }
        }

        public bool CanGoBack
        {
            get { return (bool)GetValue(CanGoBackProperty); }
            set { SetValue(CanGoBackProperty, (bool)value); }
        }

        public CustomNavigationBarView CustomNavigationBar
        {
            get { return (CustomNavigationBarView)GetValue(CustomNavigationBarProperty); }
            set { SetValue(CustomNavigationBarProperty, (CustomNavigationBarView)value); }
        }

        protected BaseTab()
        {
            // Sets the first screen name from the attribute. OnBindingContextChanged may replace
            // it with the view model's PageName.
            if (GetType().IsDefined(typeof(ScreenNameAttribute), false))
            {
                ScreenName = GetType().GetCustomAttribute<ScreenNameAttribute>().Name;
            }

            // The values are read once here and are not refreshed later, so they stay fixed for
            // the life of the view.
            var deviceInfoService = Services.DependencyService.Container.Resolve<IDeviceInfoService>();
            DeviceScreenSize = deviceInfoService.GetScreenSize();
            SaveArea = deviceInfoService.GetSafeArea();

            BackgroundColor = Color.White;

            // These bindings use the binding context's Title and CanGoBack paths, so the view
            // model supplies both values.
            this.SetBinding(TitleProperty, "Title", BindingMode.Default);
            this.SetBinding(CanGoBackProperty, "CanGoBack", BindingMode.Default);
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            if (ViewModel != null)
            {
                // A non-empty PageName from the view model takes precedence over the
                // attribute-based ScreenName.
                if (!string.IsNullOrEmpty(ViewModel.PageName))
                {
                    ScreenName = ViewModel.PageName;
                }

                // Recomputes PageName from the attribute and the current name, so the view model
                // holds the resolved screen name.
                ViewModel.PageName = this.GetScreenName(
                    ScreenType.Screen,
                    ViewModel.PageNameAttribute,
                    ViewModel.PageName
                );
            }
        }

        public event EventHandler<double> OnPanUpdated;
        private PanGestureRecognizer _leftSwipeGesture;

        public virtual bool TrackKeyboardState => false;

        public virtual void Initialize()
        {
            ViewModel?.Initialize();
        }

        public virtual void OnAppearing()
        {
            this.TrackScreenName(ScreenType.Screen, ViewModel?.PageNameAttribute, null);
            ViewModel?.OnAppearing();
        }

        public virtual void OnDisappearing()
        {
            ViewModel?.OnDisappearing();
        }

        public void OnAdded()
        {
            // The null check stops a second recognizer from being attached. CanGoBack is read only
            // at the moment of adding.
            if (Device.RuntimePlatform == Device.iOS && CanGoBack && _leftSwipeGesture == null)
            {
                _leftSwipeGesture = new PanGestureRecognizer();
                _leftSwipeGesture.PanUpdated += OnGesturePanUpdated;
                Content.GestureRecognizers.Add(_leftSwipeGesture);
            }
        }

        public void OnRemoved()
        {
            if (Device.RuntimePlatform == Device.iOS && CanGoBack && _leftSwipeGesture != null)
            {
                _leftSwipeGesture.PanUpdated -= OnGesturePanUpdated;
                Content.GestureRecognizers.Remove(_leftSwipeGesture);
                _leftSwipeGesture = null;
                // Puts the view back at its rest position and reports 0 to listeners, so a partly
                // finished swipe leaves no offset behind.
                TranslationX = 0;

                OnPanUpdated?.Invoke(this, 0);
            }
        }

        /// <summary>
        /// Routes keyboard notifications to the overridable KeyboardStateChanged hook, which does
        /// nothing by default.
        /// </summary>
        public void OnKeyboardStateChanged(object sender, KeyboardState e)
        {
            KeyboardStateChanged(e);
        }

        protected virtual void KeyboardStateChanged(KeyboardState state) { }

        public virtual void OnSilentAppearing()
        {
            ViewModel?.OnSilentAppearing();
        }

        public virtual void OnPopped()
        {
            ViewModel?.OnPopped();
        }

        /// <summary>
        /// The swipe-to-pop path finds its view model through the tab stored here. Until this is
        /// called, a completed swipe only removes the recognizer.
        /// </summary>
        public void SetNavigationTab(NavigationTab navigationTab)
        {
            NavigationTab = navigationTab;
        }

        protected void TrackClickEvent(string elementName, string sectionName = null, IDictionary<string, string> args = null)
        {
            ViewModel.TrackClickEvent(elementName, sectionName, args);
        }

        private void TrackBackClick()
        {
            TrackClickEvent("back");
        }

        private void OnGesturePanUpdated(object sender, PanUpdatedEventArgs e)
        {
            // For example, releasing at an offset of 80 pops the page. Releasing at 60 falls
            // through to the else branch.
            if (e.StatusType == GestureStatus.Completed && TranslationX > SWIPE_TO_POP_THRESHOLD)
            {
                TrackBackClick();

                // If the navigation tab has no NavigationTabViewModel, the recognizer is removed
                // so that further swipes stop being handled.
                if (((BaseTab)NavigationTab)?.ViewModel is NavigationTabViewModel viewModel)
                {
                    viewModel.Pop();
                }
                else
                {
                    _leftSwipeGesture.PanUpdated -= OnGesturePanUpdated;
                    Content.GestureRecognizers.Remove(_leftSwipeGesture);
                    _leftSwipeGesture = null;
                }
            }
            else
            {
                // Leftward movement is clamped to zero, so TotalX of -20 gives 0 and 40 gives 40.
                // The result goes to listeners and becomes the view's offset.
                var delta = e.TotalX < 0 ? 0 : e.TotalX;

                OnPanUpdated?.Invoke(this, delta);
                TranslationX = delta;
            }
        }
    }
}
