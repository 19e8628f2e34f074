using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Interfaces.Native;
using Xamarin.Forms;

namespace Dralevik.Mobile.Pages.Native.TormeTor
{
    /// <summary>
    /// Hosts the native views of a bottom sheet in a stack and shows the top one as its content.
    /// The sheet that holds it handles closing, the back button and the screen mode through the
    /// actions it sets.
    /// </summary>
    public class ExtensionNavigationService : ContentView, IExtensionNavigationService
    {
        private const uint TRANSITION_DURATION = 250;

        private bool _hasBackButton;
        private bool? _requestedBackButton;
        private OrientationMode _orientation = OrientationMode.Portrait;

        public Stack<BaseNativeView> NavigationStack { get; } = new Stack<BaseNativeView>();

        public BaseNativeView CurrentView => NavigationStack.Count > 0 ? NavigationStack.Peek() : null;

        public bool IsAnimated { get; set; } = true;

        /// <summary>
        /// A value set while a view is being prepared, before it is pushed, also holds for that
        /// view; otherwise each shown view gets a back button when there is a view to go back to.
        /// </summary>
        public bool HasBackButton
        {
            get => _hasBackButton;
            set
            {
                _requestedBackButton = value;
                ApplyBackButton(value);
            }
        }

        public Action<PopupResult, string> CloseAction { get; set; }

        public Action<bool> SetBackButtonVisibilityAction { get; set; }

        public Action<PopupScreenMode> SetScreenModeAction { get; set; }

        /// <summary>
        /// Makes the view the only one in the stack and shows it without a transition.
        /// </summary>
        public void InitializeView(BaseNativeView view)
        {
            ReleaseViews(NavigationStack.Count);
            NavigationStack.Push(view);
            PrepareView(view);
            Content = view;
            _requestedBackButton = null;
            ApplyBackButton(false);
        }

        public async Task PushViewAsync(BaseNativeView view)
        {
            NavigationStack.Push(view);
            await ShowCurrentViewAsync(true);
        }

        /// <summary>
        /// The result comes from the view's binding context when it handles navigation results;
        /// any other view gives null at once.
        /// </summary>
        public async Task<object> PushViewWithResultAsync(BaseNativeView view)
        {
            var resultCompletionSource = new TaskCompletionSource<object>();

            if (view.BindingContext is INavigationResultHandler resultHandler)
            {
                resultHandler.SetCompletionSource(resultCompletionSource);
            }
            else
            {
                resultCompletionSource.TrySetResult(null);
            }

            await PushViewAsync(view);

            return await resultCompletionSource.Task;
        }

        /// <summary>
        /// Removes the top view and skip more views under it, then pushes the new view.
        /// </summary>
        public async Task PushAndReplaceViewAsync(BaseNativeView view, int skip = 0)
        {
            ReleaseViews(Math.Min(1 + Math.Max(skip, 0), NavigationStack.Count));
            NavigationStack.Push(view);
            await ShowCurrentViewAsync(true);
        }

        /// <summary>
        /// Popping the last view closes the bottom sheet instead.
        /// </summary>
        public async Task PopViewAsync(int popsCount = 1)
        {
            if (NavigationStack.Count - popsCount < 1)
            {
                CloseBottomSheet(PopupResult.Close);
                return;
            }

            ReleaseViews(popsCount);
            await ShowCurrentViewAsync(false);
        }

        public void CloseBottomSheet(PopupResult result, string trackResult = null)
        {
            CloseAction?.Invoke(result, trackResult);
            ReleaseViews(NavigationStack.Count);
        }

        public void SetScreenMode(PopupScreenMode mode)
        {
            SetScreenModeAction?.Invoke(mode);
        }

        public void ChangeOrientation(OrientationMode orientation)
        {
            _orientation = orientation;

            if (CurrentView != null)
            {
                PrepareView(CurrentView);
            }
        }

        private void ApplyBackButton(bool hasBackButton)
        {
            _hasBackButton = hasBackButton;
            SetBackButtonVisibilityAction?.Invoke(hasBackButton);
        }

        private void PrepareView(BaseNativeView view)
        {
            if (_orientation == OrientationMode.Landscape)
            {
                view.PrepareViewForLandscapeOrientation();
            }
            else
            {
                view.PrepareViewForPortraitOrientation();
            }
        }

        /// <summary>
        /// A pushed view slides in from the right, the view uncovered by a pop from the left.
        /// </summary>
        private async Task ShowCurrentViewAsync(bool isForward)
        {
            var view = CurrentView;
            PrepareView(view);
            ApplyBackButton(_requestedBackButton ?? NavigationStack.Count > 1);
            _requestedBackButton = null;

            if (IsAnimated && Width > 0)
            {
                view.TranslationX = isForward ? Width : -Width;
                Content = view;
                await view.TranslateTo(0, 0, TRANSITION_DURATION, Easing.CubicOut);
            }
            else
            {
                view.TranslationX = 0;
                Content = view;
            }
        }

        /// <summary>
        /// Views leaving the stack release anyone still waiting for their result.
        /// </summary>
        private void ReleaseViews(int count)
        {
            for (var i = 0; i < count && NavigationStack.Count > 0; i++)
            {
                var view = NavigationStack.Pop();
                (view.BindingContext as INavigationResultHandler)?.Release();
            }
        }
    }
}
