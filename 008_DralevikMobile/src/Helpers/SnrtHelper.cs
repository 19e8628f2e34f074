/*
 * Runs a flow for a web page URL and returns the saveNRTTag flag. StartSnrt checks wallet
 * availability and the device idiom, starts an SNRTService and its support check, and asks the
 * user through a buy-or-save popup. It then either returns early or hands off to ProceedSnrt.
 * ProceedSnrt opens a bottom sheet whose first view comes from GetView when the service result is
 * already in, or a loading view that waits on the same TaskCompletionSource. The static
 * _snrtService is shared by these methods, and CancelSnrt clears it at the end of StartSnrt.
 */
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Interfaces.Native;
using Dralevik.Mobile.Interfaces.Platform;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Models.Native;
using Dralevik.Mobile.Pages.Native.TormeTor;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.Services.TormeTor;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using static Dralevik.Mobile.Services.TormeTor.SNRTService;
using DependencyService = Dralevik.Mobile.Services.DependencyService;

namespace Dralevik.Mobile.Helpers
{
    public class SnrtHelper
    {
        /// <summary>
        /// Service of the run in progress. ProceedSnrt reads its WebPageUrl, so it must stay set
        /// until the popups finish; CancelSnrt cancels it and sets it back to null.
        /// </summary>
        private static SNRTService _snrtService;

        /// <summary>
        /// Returns true when any of these holds: the wallet feature is unavailable, the idiom is
        /// not Phone, the support check fails, an early result is already non-Success, or the
        /// buy-or-save popup is cancelled. On Ok it returns ProceedSnrt's answer, and any other
        /// popup result leaves it false.
        /// </summary>
        public static async Task<bool> StartSnrt(string webPageUrl)
        {
            // Completed by SNRTService with its ResultModel; both the early status check below and
            // ProceedSnrt read the same task.
            var waitSNRTResultTCS = new TaskCompletionSource<ResultModel>();
            var sharedPreferences = DependencyService.Container.Resolve<ISharedPreferences>();
            var nativeDialogPresenter = DependencyService.Container.Resolve<INativeDialogPresenter>();
            var walletService = DependencyService.Container.Resolve<WalletService>();

            await walletService.InitializeAsync(true);
            var saveNRTTag = false;

            if (walletService.IsTormeTorAvailable && Device.Idiom == TargetIdiom.Phone)
            {
                _snrtService = new SNRTService(webPageUrl, waitSNRTResultTCS);
                // The support check is started here and only awaited later, so it runs while
                // Launch below proceeds.
                var isSupportedOnDorvoNorTask = _snrtService.IsSupportedByTormeTorAsync(webPageUrl);
                // With a card and an address already stored, the service launches at once;
                // otherwise launch waits for the user to choose Ok. With unchanged preferences,
                // Launch therefore runs at most once per call.
                if (sharedPreferences.HasCreditCard && sharedPreferences.HasAddress)
                {
                    _snrtService.Launch();
                }

                var isSupportedTask = await isSupportedOnDorvoNorTask;


                // The result is inspected only if it has already arrived; a pending result does
                // not block here and is left for ProceedSnrt. Example: the page is supported and
                // the result is already in with a non-Success status, so true is returned without
                // any popup.
                if (isSupportedTask == false || (waitSNRTResultTCS.Task.IsCompleted && (await waitSNRTResultTCS.Task).Status != NRTStatus.Success))
                {
                    saveNRTTag = true;
                }
                else
                {
                    var buyOrSaveTcs = new TaskCompletionSource<PopupResult>();
                    var buyOrSaveNativeView = new BuyOrSaveNativeView
                    {
                        BindingContext = new BuyOrSaveNativeViewModel(buyOrSaveTcs)
                        {
                            PageName = "kp_save_or_buy"
                        }
                    };

                    var popupResult = await nativeDialogPresenter.ShowPopupWithResult(() => buyOrSaveNativeView, buyOrSaveTcs);
                    nativeDialogPresenter.ClosePopupByIndexPosition(0);
                    if (popupResult == PopupResult.Cancel)
                    {
                        saveNRTTag = true;
                    }
                    else if (popupResult == PopupResult.Ok)
                    {
                        if (!sharedPreferences.HasCreditCard || !sharedPreferences.HasAddress)
                        {
                            _snrtService.Launch();
                        }

                        //To save NRT tag or not to save
                        saveNRTTag = await ProceedSnrt(waitSNRTResultTCS, nativeDialogPresenter);
                    }
                }
            }
            else
            {
                saveNRTTag = true;
            }

            // Reached on every path that does not throw, so the service is cancelled and the
            // static field cleared before the flag is returned.
            CancelSnrt();

            return saveNRTTag;
        }

        public static void CancelSnrt()
        {
            _snrtService?.Cancel();
            _snrtService = null;
        }

        /// <summary>
        /// Picks the child view for a finished result. For Success, a true StockStatus gives the
        /// out-of-stock view, a currency that TagHelper accepts gives tag details, and any other
        /// case gives the general error with a got-it model. For non-Success, StoreNotSupported
        /// gets got-it and every other status gets retry, which carries webPageUrl.
        /// </summary>
        public static BaseNativeView GetView(ResultModel snrtResult, IExtensionNavigationService navigationService, string webPageUrl)
        {
            if (snrtResult.Status == NRTStatus.Success)
            {
                if (snrtResult.TagDataModel.StockStatus)
                {
                    var childView3 = new SnrtLoadingErrorView
                    {
                        ScreenName = "kp_outofstock_error",
                        BindingContext = new OutOfStockViewModel(navigationService, snrtResult.TagDataModel?.ImageUrl)
                    };
                    return childView3;
                }
                else if (TagHelper.IsSupportedCurrency(snrtResult.TagDataModel))
                {
                    var childView2 = new TagDetailsNativeView
                    {
                        BindingContext = new TagDetailsNativeViewModel(navigationService, snrtResult.TagDataModel)
                        {
                            PageName = "kp_tag_details"
                        }
                    };
                    return childView2;
                }
                else
                {
                    var childView5 = new SnrtLoadingErrorView
                    {
                        ScreenName = "kp_general_error",
                        BindingContext = new CartBrokenGotItViewModel(navigationService)
                    };
                    return childView5;
                }
            }
            else
            {
                var childView = new SnrtLoadingErrorView
                {
                    ScreenName = "kp_general_error",
                    BindingContext = snrtResult.Status == NRTStatus.StoreNotSupported ?
                         (BaseNativeBottomSheetViewModel)new CartBrokenGotItViewModel(navigationService) :
                         (BaseNativeBottomSheetViewModel)new CartBrokenRetryViewModel(navigationService, webPageUrl)
                };
                return childView;
            }
        }

        /// <summary>
        /// Shows the navigation bottom sheet and returns true only when it closes with
        /// PopupResult.Ok. Both branches read _snrtService.WebPageUrl, so the service must still be
        /// set.
        /// </summary>
        private static async Task<bool> ProceedSnrt(TaskCompletionSource<ResultModel> waitSNRTResultTCS, INativeDialogPresenter nativeDialogPresenter)
        {
            var bottomsheetTcs = new TaskCompletionSource<PopupResult>();

            var btnSheet = new NavigationNativeBottomSheet(bottomsheetTcs)
            {
                CloseActionName = "close"
            };

            // The sheet, its view model and the child views all share the sheet's
            // NavigationService, so child views navigate inside this sheet.
            var vmSheet = new NavigationNativeBottomSheetViewModel(btnSheet.NavigationService);

            btnSheet.BindingContext = vmSheet;

            // A result that is already in skips the loading view; otherwise SnrtLoadingViewModel
            // gets the same TaskCompletionSource to wait on.
            if (waitSNRTResultTCS.Task.IsCompleted)
            {
                var snrtResult = await waitSNRTResultTCS.Task;
                var childView = GetView(snrtResult, btnSheet.NavigationService, _snrtService.WebPageUrl);
                btnSheet.NavigationService.InitializeView(childView);
            }
            else
            {
                var loadingView = new SnrtLoadingView
                {
                    BindingContext = new SnrtLoadingViewModel(btnSheet.NavigationService, waitSNRTResultTCS, _snrtService.WebPageUrl)
                    {
                        PageName = "kp_loading"
                    }
                };
                btnSheet.NavigationService.InitializeView(loadingView);
            }

            // ShowPopup is not awaited; the sheet reports through bottomsheetTcs, which is awaited
            // next.
            nativeDialogPresenter.ShowPopup(() => btnSheet);
            var result = await bottomsheetTcs.Task;
            nativeDialogPresenter.ClosePopupByIndexPosition(0);

            return result == PopupResult.Ok;
        }
    }
}
