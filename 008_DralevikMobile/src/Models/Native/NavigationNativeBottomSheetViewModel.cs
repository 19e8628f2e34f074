/*
 * Supplies the back action and close-event tracking for a native bottom sheet, working on whatever
 * view IExtensionNavigationService reports as current.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Interfaces.Native;
using Dralevik.Mobile.ViewModels.Base;
using Xamarin.Forms;

namespace Dralevik.Mobile.Models.Native
{
    public class NavigationNativeBottomSheetViewModel
    {
        private ICommand _backCommand;

        public IExtensionNavigationService NavigationService { get; }
        public string CloseEventName { get; set; }
        public ICommand BackCommand => _backCommand ?? (_backCommand = new AsyncCommand(OnBackCommand));

        public NavigationNativeBottomSheetViewModel(IExtensionNavigationService navigationService)
        {
            NavigationService = navigationService;
        }

        private async Task OnBackCommand()
        {
            // Lets the current sheet's view model react before its view is popped. Views with any
            // other binding context are popped without that call.
            if (NavigationService.CurrentView?.BindingContext is BaseNativeBottomSheetViewModel bottomSheetViewModel)
                bottomSheetViewModel.OnBackButtonPressed();

            await NavigationService.PopViewAsync();
        }

        public void TrackCloseEvent(PopupResult popupResult, string trackResult = null)
        {
            // An explicit trackResult wins; otherwise Ok logs "overlay" and any other result logs
            // "cross". Nothing is tracked unless the binding context is an ExtendedBindableObject.
            if (NavigationService.CurrentView?.BindingContext is ExtendedBindableObject bindableObject )
                bindableObject.TrackClickEvent(trackResult ?? (popupResult == PopupResult.Ok ? "overlay" : "cross"));
        }
    }
}
