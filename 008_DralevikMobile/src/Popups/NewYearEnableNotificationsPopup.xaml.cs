/*
 * A popup whose view model refreshes its page name when the binding context is set, and which logs
 * that name as a screen view each time it appears, if the name is not empty.
 */
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.ViewModels.Base;
using Dralevik.Mobile.Popups.Base;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.ViewModels.Popups;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewYearEnableNotificationsPopup : BasePopup<PopupResult>
    {
        public NewYearEnableNotificationsPopup()
            : base(PopupResult.Close, new BottomPopupStrategy(0, 0), 10)
        {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // Other binding context types are ignored; only this view model has its page name
            // refreshed for OnAppearing to read.
            if (this.BindingContext is NewYearEnableNotificationsPopupViewModel viewModel)
                viewModel.UpdatePageName();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // A null context, one not derived from ExtendedBindableObject, or an empty name skips
            // tracking.
            if (this.BindingContext is ExtendedBindableObject vm
                && !string.IsNullOrEmpty(vm.PageName))
                this.TrackScreenName(ScreenType.Screen, pageName: vm.PageName);
        }
    }
}
