/*
 * Shows a toast popup anchored to the bottom of the screen, whose placement and shadow overlay
 * come from its bound view model and which reports a screen name when it appears. The constructor
 * fixes the base offset, binding-context changes pass view-model settings to the toast strategy,
 * and appearing logs the page name that the binding step refreshed.
 */
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.Popups.Base;
using Dralevik.Mobile.ViewModels.Popups.Toasts;
using Dralevik.Mobile.Interfaces.Services;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DependencyService = Dralevik.Mobile.Services.DependencyService;

namespace Dralevik.Mobile.Popups.Toasts
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ActionInformationToast : BasePopup<PopupResult>
    {
        /// <summary>
        /// Devices with a bottom safe-area inset get offset -80 instead of -50.
        /// </summary>
        public ActionInformationToast() : base(PopupResult.AutoClose, new ToastPopupStrategy(LayoutOptions.End, DependencyService.Container.Resolve<IDeviceInfoService>().GetSafeArea().Bottom > 0 ? -80 : -50), 10)
        {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            if (BindingContext is InformationToastViewModel viewModel)
            {
                // Refreshes PageName so that OnAppearing can track it.
                viewModel.UpdatePageName();

                ((ToastPopupStrategy)Strategy).SetAdditionalTranslationY(viewModel.AdditionalTranslationY);

                // Nothing here turns the overlay off again.
                if (viewModel.IsShadowOverlayEnabled)
                {
                    ((ToastPopupStrategy)Strategy).EnableShadowOverlay();
                }
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            if (BindingContext is InformationToastViewModel viewModel)
            {
                this.TrackScreenName(ScreenType.Popup, null, viewModel.PageName);
            }
        }
    }
}
