using System.Threading.Tasks;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Interfaces.Native;

namespace Dralevik.Mobile.Models.Native
{
    /// <summary>
    /// Cart-broken sheet with no retry, used when the store cannot be bought from in-app.
    /// </summary>
    public class CartBrokenGotItViewModel : BaseNativeBottomSheetViewModel
    {
        public ViewModels.TormeTor.BaseSnrtLoadingErrorViewModel Context { get; }

        public CartBrokenGotItViewModel(IExtensionNavigationService navigationService) : base(navigationService)
        {
            // Save for later closes with Ok, which tells the caller to save the item; Got it closes
            // without saving.
            Context = new ViewModels.TormeTor.BaseSnrtLoadingErrorViewModel(OnMainActionCommand, OnSecondaryActionCommand);
            Context.SetBaseSnrtLoadingErrorCartBrokenGotIt();
        }

        private Task OnMainActionCommand()
        {
            NavigationService.CloseBottomSheet(PopupResult.Ok, Context.AloomaMainActionEvent);
            return Task.CompletedTask;
        }

        private Task OnSecondaryActionCommand()
        {
            NavigationService.CloseBottomSheet(PopupResult.Close, Context.AloomaSecondaryActionEvent);
            return Task.CompletedTask;
        }
    }
}
