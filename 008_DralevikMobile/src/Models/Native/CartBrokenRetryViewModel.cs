using System.Threading.Tasks;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Interfaces.Native;
using Dralevik.Mobile.Pages.Native.TormeTor;
using Dralevik.Mobile.Services.TormeTor;
using static Dralevik.Mobile.Services.TormeTor.SNRTService;

namespace Dralevik.Mobile.Models.Native
{
    /// <summary>
    /// Cart-broken sheet for a failed attempt on a supported store; Retry runs the purchase check
    /// again for the same page inside the same sheet.
    /// </summary>
    public class CartBrokenRetryViewModel : BaseNativeBottomSheetViewModel
    {
        private readonly string _webPageUrl;

        public ViewModels.TormeTor.BaseSnrtLoadingErrorViewModel Context { get; }

        public CartBrokenRetryViewModel(IExtensionNavigationService navigationService, string webPageUrl) : base(navigationService)
        {
            _webPageUrl = webPageUrl;
            Context = new ViewModels.TormeTor.BaseSnrtLoadingErrorViewModel(OnMainActionCommand, OnSecondaryActionCommand);
            Context.SetBaseSnrtLoadingErrorCartBrokenRetry();
        }

        private Task OnMainActionCommand()
        {
            NavigationService.CloseBottomSheet(PopupResult.Ok, Context.AloomaMainActionEvent);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Starts a new check for the page and replaces this view with the loading view, which
        /// shows the next result when it arrives.
        /// </summary>
        private Task OnSecondaryActionCommand()
        {
            var waitSnrtResultTcs = new TaskCompletionSource<ResultModel>();
            var snrtService = new SNRTService(_webPageUrl, waitSnrtResultTcs);
            snrtService.Launch();

            var loadingView = new SnrtLoadingView
            {
                BindingContext = new SnrtLoadingViewModel(NavigationService, waitSnrtResultTcs, _webPageUrl)
                {
                    PageName = "kp_loading"
                }
            };

            return NavigationService.PushAndReplaceViewAsync(loadingView);
        }
    }
}
