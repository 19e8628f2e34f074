/*
 * Shows an out-of-stock bottom sheet by wrapping a BaseSnrtLoadingErrorViewModel set up with the
 * given image URL. Each of its two actions closes the sheet.
 */
using System.Threading.Tasks;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Interfaces.Native;
using Dralevik.Mobile.ViewModels.TormeTor;

namespace Dralevik.Mobile.Models.Native
{
    public class OutOfStockViewModel : BaseNativeBottomSheetViewModel
    {
        public ViewModels.TormeTor.BaseSnrtLoadingErrorViewModel Context { get; }

        public OutOfStockViewModel(IExtensionNavigationService navigationService, string imageUrl) : base(navigationService)
        {
            // The action handlers are passed in at construction; the out-of-stock content and
            // image are applied by the call that follows.
            Context = new ViewModels.TormeTor.BaseSnrtLoadingErrorViewModel(OnMainActionCommand, OnSecondaryActionCommand);
            Context.SetBaseSnrtLoadingErrorOutOfStock(imageUrl);
        }

        private Task OnMainActionCommand()
        {
            // The main action closes with Ok and the context's main event name, and the secondary
            // action closes with Close. Both return a completed task because the close call is not
            // awaited.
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
