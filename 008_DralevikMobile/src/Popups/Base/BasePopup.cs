/*
 * Hosts a popup on a page and hands back a typed result from it. ShowAsync adds the popup to the
 * page and waits on a TaskCompletionSource. Close completes that task with a result. Close can be
 * reached in three ways: the bound view model's CloseAction, an override, or the strategy's Closed
 * event, which supplies the default value. The IPopupStrategy owns the content list, resizing and
 * the appear and disappear animations, and this class drives it through the view's lifecycle
 * callbacks.
 */
using Autofac;
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Pages;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.ViewModels.Popups;
using Dralevik.Mobile.Views;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;
using Xamarin.Forms;
using DependencyService = Dralevik.Mobile.Services.DependencyService;

namespace Dralevik.Mobile.Popups.Base
{
    public class BasePopup<T> : Grid where T : struct
    {
        /// <summary>
        /// Static in a generic class, so each closed BasePopup&lt;T&gt; type keeps its own cached
        /// copy.
        /// </summary>
        private static Size _phoneScreenSize;

        protected readonly IPopupStrategy Strategy;
        private TaskCompletionSource<T> _tcs;
        private readonly T _defaultValue;

        /// <summary>
        /// This is null when the binding context is not a BasePopupViewModel&lt;T&gt;; the
        /// lifecycle hooks check for that.
        /// </summary>
        private BasePopupViewModel<T> ViewModel =>
            BindingContext as BasePopupViewModel<T>;

        protected Size DeviceSize => GetPhoneScreenSize().OnDevice(DependencyService.Container.Resolve<IDeviceInfoService>().GetScreenSize());

        public IList<View> ContentLayout => Strategy.Content;

        public string ScreenName { get; set; }

        public BasePopup(T defaultValue = default(T), IPopupStrategy strategy = null, int cornerRadius = 10)
        {
            // A screen name from the attribute can later be replaced by the view model's PageName
            // in OnBindingContextChanged.
            if (GetType().IsDefined(typeof(ScreenNameAttribute), false))
            {
                ScreenName = GetType().GetCustomAttribute<ScreenNameAttribute>().Name;
            }
            _defaultValue = defaultValue;
            // The cornerRadius is used only when no strategy is passed in.
            Strategy = strategy ?? new PopupStrategy(cornerRadius);
            Strategy.Initialize(this);
            Strategy.Closed += OnPopupClosed;
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            Strategy.RecalculateSize(width, height);
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            if (ViewModel != null)
            {
                // Lets the view model end the popup with a result of its own choosing.
                ViewModel.CloseAction = Close;
                if (!String.IsNullOrEmpty(ViewModel.PageName))
                {
                    ScreenName = ViewModel.PageName;
                }
                // The PageName is replaced with the formatted screen name for the popup screen
                // type.
                ViewModel.PageName = this.GetScreenName(ScreenType.Popup, pageName: ViewModel.PageName);
            }
        }

        protected override async void OnParentSet()
        {
            base.OnParentSet();

            // Parent becomes null when Close removes the popup, so the appear animation runs only
            // on attach.
            if (Parent != null)
            {
                await Strategy.StartAppearingAsync();
                OnLoadAnimationEnded();
            }
        }

        public async Task<T> ShowAsync(BaseContentPage page, bool expandHorizontally = true, bool expandVertically = true)
        {
            this.TrackScreenName(ScreenType.Popup);
            // The task is created before the view is added, so a Close started by the appearing
            // flow still has a task to complete.
            _tcs = new TaskCompletionSource<T>();
            page.KeyboardActionChanged += OnKeyboardStateChanged;
            DeviceExtensions.InvokeOnMainThreadIfRequired(() =>
            {
                page.AddView(this, expandHorizontally, expandVertically);
                OnAppearing();
            });

            // This resumes only after Close calls TrySetResult.
            var result = await _tcs.Task;
            page.KeyboardActionChanged -= OnKeyboardStateChanged;

            return result;
        }

        private void OnKeyboardStateChanged(object sender, KeyboardState e)
        {
            KeyboardStateChanged(e);
        }

        protected virtual void KeyboardStateChanged(KeyboardState state)
        {
        }

        protected void OnPopupClosed(object sender, EventArgs e)
        {
            // Unsubscribing means the strategy can trigger the default-value close only once.
            Strategy.Closed -= OnPopupClosed;
            Close(_defaultValue);
        }

        protected virtual void OnAppearing()
        {
            ViewModel?.OnAppearing();
        }

        protected virtual void OnDisappearing()
        {
            ViewModel?.OnDisappearing();
        }

        protected virtual void OnLoadAnimationEnded()
        {
        }

        /// <summary>
        /// The order matters: the view model is notified first, the exit animation finishes, the
        /// view is detached, and only then does the awaiting caller resume. TrySetResult makes a
        /// second Close leave the first result in place.
        /// </summary>
        protected virtual async void Close(T result)
        {
            OnDisappearing();
            await Strategy.StartDisappearingAsync();

            var parent = (Layout<View>)Parent;
            parent?.Children.Remove(this);
            _tcs.TrySetResult(result);
        }

        private Size GetPhoneScreenSize()
        {
            // Size.Zero marks a value that has not been read yet, so the device service is queried
            // only once.
            if (_phoneScreenSize == Size.Zero)
            {
                _phoneScreenSize = DependencyService.Container.Resolve<IDeviceInfoService>().GetScreenSize();
            }

            return _phoneScreenSize;
        }

        protected void TrackClickEvent(string elementName, string sectionName = null, IDictionary<string, string> args = null)
        {
            // This needs a BasePopupViewModel<T> to be bound; otherwise ViewModel is null.
            ViewModel.TrackClickEvent(elementName, sectionName, args);
        }
    }
}
