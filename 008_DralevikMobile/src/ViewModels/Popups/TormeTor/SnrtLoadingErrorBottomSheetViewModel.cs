/*
 * Error bottom sheet for SNRT loading failures. Its Context receives the two button callbacks and
 * is configured by error kind: out of stock with the item image, or a cart error offering either a
 * got-it or a retry option. The main action closes with Ok and runs the share callback. The
 * secondary action closes with SecondaryAction, which the loading sheet treats as a retry request.
 */
using System;
using System.Threading.Tasks;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.ViewModels.TormeTor;
using Dralevik.Mobile.Resources;

namespace Dralevik.Mobile.ViewModels.Popups.TormeTor
{
    public class SnrtLoadingErrorBottomSheetViewModel : BasePopupViewModel<PopupResult>
    {
        private Func<Task> _shareCommand;

        public BaseSnrtLoadingErrorViewModel Context { get; }

        public SnrtLoadingErrorBottomSheetViewModel(SnrtErrorEnum errorEnum, Func<Task> shareCommand, string imageUrl = "")
        {
            _shareCommand = shareCommand;
            Context = new BaseSnrtLoadingErrorViewModel(OnMainActionCommand, OnSecondaryActionCommand);
            switch (errorEnum)
            {
                case SnrtErrorEnum.OutOfStock:
                    Context.SetBaseSnrtLoadingErrorOutOfStock(imageUrl);
                    break;
                case SnrtErrorEnum.CartBrokenGotIt:
                    Context.SetBaseSnrtLoadingErrorCartBrokenGotIt();
                    break;
                case SnrtErrorEnum.CartBrokenRetry:
                    Context.SetBaseSnrtLoadingErrorCartBrokenRetry();
                    break;
                // Any other error kind leaves Context without one of these configurations.
                default:
                    break;
            }
        }

        private Task OnMainActionCommand()
        {
            ClosePopup(PopupResult.Ok);
            // The popup is closed before the share callback runs, and the callback's task is
            // handed back to the caller.
            return _shareCommand?.Invoke();
        }

        private Task OnSecondaryActionCommand()
        {
            ClosePopup(PopupResult.SecondaryAction);
            return Task.CompletedTask;
        }
    }
}
