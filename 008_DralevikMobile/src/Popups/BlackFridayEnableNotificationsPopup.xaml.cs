/*
 * Bottom-anchored popup whose default result is Close. When its binding context becomes the
 * matching view model it asks that view model to refresh its page name, and on appearing it tracks
 * a screen view under that name.
 */
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Popups.Base;
using Dralevik.Mobile.ViewModels.Base;
using Dralevik.Mobile.ViewModels.Popups;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Popups
{
    public partial class BlackFridayEnableNotificationsPopup : BasePopup<PopupResult>
    {
        public BlackFridayEnableNotificationsPopup()
            : base(PopupResult.Close, new BottomPopupStrategy(0, 0), 10)
        {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // Other binding contexts skip the refresh.
            if (BindingContext is BlackFridayEnableNotificationsPopupViewModel viewModel)
            {
                viewModel.UpdatePageName();
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The check uses the base type, so any ExtendedBindableObject context is tracked, not
            // only this popup's view model.
            if (BindingContext is ExtendedBindableObject viewModel)
            {
                // A null or empty page name sends no tracking event.
                if (!string.IsNullOrEmpty(viewModel.PageName))
                {
                    this.TrackScreenName(ScreenType.Screen, null, viewModel.PageName);
                }
            }
        }
    }
}
