/*
 * Bottom sheet shown while an SNRT lookup for a web page runs. The constructor starts the loading
 * steps of its Context and, on the thread pool, waits for the result of the passed
 * TaskCompletionSource. When the result arrives, the loading is stopped and, after a short pause,
 * the sheet closes itself on the main thread. It then either opens tag details or shows an error
 * sheet. A retry chosen on that error sheet starts a fresh service and a new instance of this
 * sheet, so the cycle can repeat.
 */
using System;
using System.Threading.Tasks;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.ViewModels.TormeTor;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.Services.TormeTor;

namespace Dralevik.Mobile.ViewModels.Popups.TormeTor
{
    public class SnrtLoadingBottomSheetViewModel : BasePopupViewModel<PopupResult>
    {
        private Func<Task> _shareCommand;

        private INavigationService NavigationService => DependencyService.Container.Resolve<INavigationService>();
        private IDialogService DialogService => DependencyService.Container.Resolve<IDialogService>();

        public BaseSnrtLoadingViewModel Context { get; set; }

        public SnrtLoadingBottomSheetViewModel(TaskCompletionSource<SNRTService.ResultModel> waitSnrtResultTcs,
            Func<Task> shareCommand, string webPageUrl)
        {
            _shareCommand = shareCommand;
            Context = new BaseSnrtLoadingViewModel(webPageUrl);
            // Both start on the thread pool, so the constructor returns at once while the loading
            // steps and the wait for the result run side by side.
            Task.Run(Context.ProceedStepAsync);
            Task.Run(async () => await WaitSnrtResultAsync(waitSnrtResultTcs.Task));
        }

        private async Task WaitSnrtResultAsync(Task<SNRTService.ResultModel> task)
        {
            var snrtResult = await task;
            Context.TerminateLoading();
            // There is a 300 ms pause between stopping the loading and closing the sheet.
            await Task.Delay(300);
            await DeviceExtensions.InvokeOnMainThreadAsync(async () =>
            {
                // The sheet closes with AutoClose before any follow-up, so each follow-up popup or
                // page opens after it, and a Canceled status ends right here.
                ClosePopup(PopupResult.AutoClose);

                if (snrtResult.Status == NRTStatus.Success)
                {
                    // A true StockStatus is handled as out of stock and shows the error sheet with
                    // the tag's image.
                    if (snrtResult.TagDataModel.StockStatus)
                    {
                        await DialogService.ShowPopup<PopupResult,
                            SnrtLoadingErrorBottomSheetViewModel>(
                            new SnrtLoadingErrorBottomSheetViewModel(SnrtErrorEnum.OutOfStock, _shareCommand,
                                snrtResult.TagDataModel.ImageUrl) { PageName = "kp_outofstock_error" },
                            true, true);
                    }
                    else if (TagHelper.IsSupportedCurrency(snrtResult.TagDataModel))
                    {
                        // Only tags in a supported currency open details; a success in any other
                        // currency falls through to the general got-it error.
                        await NavigationService.NavigateToAsync<TagDetailsViewModel>(
                            new TagDetailsViewModel(snrtResult.TagDataModel));
                    }
                    else
                    {
                        await DialogService
                            .ShowPopup<PopupResult, SnrtLoadingErrorBottomSheetViewModel>(
                                new SnrtLoadingErrorBottomSheetViewModel(SnrtErrorEnum.CartBrokenGotIt, _shareCommand) { PageName = "kp_general_error" },
                                true, true);
                    }
                }
                else if (snrtResult.Status != NRTStatus.Canceled)
                {
                    // StoreNotSupported gets a got-it error with no retry, and any other failure
                    // gets the retry variant.
                    var result = await DialogService
                        .ShowPopup<PopupResult, SnrtLoadingErrorBottomSheetViewModel>(
                            new SnrtLoadingErrorBottomSheetViewModel(
                                (snrtResult.Status == NRTStatus.StoreNotSupported) ? SnrtErrorEnum.CartBrokenGotIt : SnrtErrorEnum.CartBrokenRetry, _shareCommand) { PageName = "kp_general_error" },
                            true, true);
                    // SecondaryAction is the result the error sheet closes with on its secondary
                    // button, and it is treated here as a retry. The StoreNotSupported check keeps
                    // a got-it sheet from retrying.
                    if (result == PopupResult.SecondaryAction && snrtResult.Status != NRTStatus.StoreNotSupported)
                    {
                        // A retry builds a new TaskCompletionSource and service for the same URL,
                        // then shows a fresh sheet that waits on them instead of reusing this one.
                        var snrtResultSource = new TaskCompletionSource<SNRTService.ResultModel>();
                        var service = new SNRTService(Context.WebPageUrl, snrtResultSource);
                        service.Launch();
                        await DialogService.ShowPopup<PopupResult, SnrtLoadingBottomSheetViewModel>(
                            new SnrtLoadingBottomSheetViewModel(snrtResultSource, _shareCommand, Context.WebPageUrl),
                            true, true);
                    }
                }
            });
        }
    }
}
