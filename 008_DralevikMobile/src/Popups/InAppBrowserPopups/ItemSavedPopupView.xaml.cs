/*
 * Shows a temporary "item saved" overlay on a page and hands the caller a task that completes once
 * the overlay has gone. Show stores the display duration and a fresh completion source, then adds
 * the view on the main thread. Attaching it fires OnParentSet, which scales in the confetti and
 * saved views and, the first time a visible list button appears, shows a tooltip. It then waits
 * out the remaining time and calls Close, which scales the views out, detaches the view and
 * completes the task. Show must run before attachment so the duration and completion source are
 * set when OnParentSet reads them.
 */
using Lottie.Forms;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Pages;
using Dralevik.Mobile.ViewModels.Popups;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Popups.InAppBrowserPopups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ItemSavedPopupView : Grid
    {
        #region Constatnts

        /// <summary>
        /// Each name equals its own identifier, giving the scale-in and scale-out animations
        /// separate handles on this view.
        /// </summary>
        private const string ANIMATION_NAME_SCALE_IN = nameof(ANIMATION_NAME_SCALE_IN);
        private const string ANIMATION_NAME_SCALE_OUT = nameof(ANIMATION_NAME_SCALE_OUT);

        #endregion

        #region Public Properties

        public string ScreenName { get; set; }

        #endregion

        #region Private Properties

        private ItemSavedPopupViewModel ViewModel => BindingContext as ItemSavedPopupViewModel;

        #endregion

        #region Fields

        /// <summary>
        /// Total display time including the 300 ms scale-in; for example, 2000 gives a 1700 ms wait
        /// after scaling in.
        /// </summary>
        private double _durationInMilliseconds;
        private TaskCompletionSource<bool> _tcs;

        #endregion

        #region Constructors

        public ItemSavedPopupView(string text = null)
        {
            ScreenName = "item_saved";

            InitializeComponent();

            // Both views start at scale 0 so nothing shows until the scale-in animation runs.
            ConfettiAnimationView.Scale = 0;
            SavedView.Scale = 0;
        }

        #endregion

        #region Public Methods

        public Task Show(BaseContentPage page, double durationInMilliseconds)
        {
            this.TrackScreenName(ScreenType.Popup);

            _durationInMilliseconds = durationInMilliseconds;
            // A new completion source per call; the returned task completes only after Close
            // removes the view.
            _tcs = new TaskCompletionSource<bool>();

            Device.BeginInvokeOnMainThread(() => page.AddView(this, true, true));

            return _tcs.Task;
        }

        #endregion

        #region Private Methods

        private void Close()
        {
            // Close does anything only when the parent is a Layout<View>, because it needs that
            // layout's Children to remove itself.
            if (Parent is Layout<View> rootGrid)
            {
                // Disabled during the scale-out so the popup stops taking input while it
                // disappears.
                IsEnabled = false;

                var animation = new Animation(delta =>
                {
                    ConfettiAnimationView.Scale = delta;
                    SavedView.Scale = delta;
                }, 1, 0, Easing.CubicIn);

                animation.Commit(this, ANIMATION_NAME_SCALE_OUT, length: 300, finished: (d, b) =>
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        // Removal sets Parent to null, and OnParentSet skips its work in that
                        // case, so no new scale-in starts.
                        rootGrid.Children.Remove(this);
                        _tcs.TrySetResult(true);
                    });
                });
            }
        }

        protected override void OnParentSet()
        {
            base.OnParentSet();

            if (Parent != null)
            {
                var delayAfterAnimation = _durationInMilliseconds - 300;

                var animation = new Animation(delta =>
                {
                    ConfettiAnimationView.Scale = delta;
                    SavedView.Scale = delta;
                }, 0, 1, Easing.CubicOut);

                animation.Commit(this, ANIMATION_NAME_SCALE_IN, length: 300, finished: async (d, b) =>
                {
                    // The tooltip shows only when the list button is visible and the stored flag
                    // is unset. The flag is set before awaiting, so the tooltip appears at most
                    // once.
                    if (SavedView.ListButton?.IsVisible == true)
                    {
                        var sharedPreferences = Services.DependencyService.Container.Resolve<ISharedPreferences>();

                        if (!sharedPreferences.IsListTooltipShowed)
                        {
                            sharedPreferences.IsListTooltipShowed = true;

                            var result = await ShowTooltip();
                            // The tooltip's result description is tracked as a click under the
                            // edit tooltip page name.
                            ViewModel?.TrackClickEventWithCustomPageName(result.GetDescription(), "edit_tooltip");
                        }
                    }

                    // This delay starts after any tooltip closes, so time spent on the tooltip
                    // adds to the popup's total lifetime.
                    await Task.Delay((int)delayAfterAnimation);

                    Device.BeginInvokeOnMainThread(() => Close());
                });
            }
        }

        private Task<PopupResult> ShowTooltip()
        {
            // The tooltip anchors to SavedView on the top page of the main page's navigation
            // stack. If that page is not a BaseContentPage, AutoClose is returned and no tooltip
            // appears.
            if (Application.Current?.MainPage.Navigation.NavigationStack.Last() is BaseContentPage page)
            {
                return Services.DependencyService.Container.Resolve<ITooltipService>().ShowTooltip(page, SavedView,
                    new Services.TooltipSettings
                    {
                        CornerRadius = 10,
                        ArrowHorizontalOptions = LayoutOptions.End,
                        ArrowTranslationX = -25,
                        TooltipDeltaTranslationY = -20,
                        IconImageSource = "edit_list_tooltip",
                        Title = Dralevik.Mobile.Resources.AppResources.ItemSavedListTooltipTitle,
                        Description = Dralevik.Mobile.Resources.AppResources.ItemSavedListTooltipDescription,
                        RecognizeClickOnHighlightedArea = true
                    });
            }

            return Task.FromResult(PopupResult.AutoClose);
        }

        #endregion
    }
}
