/*
 * Shows a bottom-anchored confirmation popup whose result starts as PopupResult.None. It pads the
 * bottom on devices that pass IsXFamily. It refreshes the view model's page name when the binding
 * context changes and logs it as a popup screen when shown.
 */
using System.CodeDom.Compiler;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Popups.Base;
using Dralevik.Mobile.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Popups
{
    public partial class MultiselectConfirmationPopup : BasePopup<PopupResult>
    {
        public MultiselectConfirmationPopup() : base(PopupResult.None, new BottomPopupStrategy(0, 0), 10)
        {
            // Must run before GridContent is touched, because InitializeComponent assigns that
            // XAML field.
            InitializeComponent();

            if (DeviceInfoService.IsXFamily())
            {
                GridContent.Padding = new Thickness(0, 0, 0, 15);
            }
        }
        
        /// <summary>
        /// Resolved from the container on each access, not cached.
        /// </summary>
        private IDeviceInfoService DeviceInfoService =>
            Services.DependencyService.Container.Resolve<IDeviceInfoService>();
        
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            if (BindingContext is ViewModels.Popups.MultiselectConfirmationPopupViewModel viewModel) 
                viewModel.UpdatePageName();
        }
        
        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Skipped when the binding context is null or another type.
            if (BindingContext is ViewModels.Popups.MultiselectConfirmationPopupViewModel viewModel)
                this.TrackScreenName(screenType: ScreenType.Popup, pageName: viewModel.PageName);
        }
    }
}
