/*
 * Bottom-sheet view model that starts the loading context's steps and waits for an external
 * result, both without awaiting in the constructor. When the result arrives, loading is stopped
 * and, after a short pause, a view chosen from the result replaces the current one on the main
 * thread.
 */
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.Interfaces.Native;
using static Dralevik.Mobile.Services.TormeTor.SNRTService;
using Dralevik.Mobile.ViewModels.TormeTor;
using System.Threading.Tasks;

namespace Dralevik.Mobile.Models.Native
{
    public class SnrtLoadingViewModel : BaseNativeBottomSheetViewModel
    {
        public BaseSnrtLoadingViewModel Context { get; set; }

        public SnrtLoadingViewModel(IExtensionNavigationService navigationService, TaskCompletionSource<ResultModel> waitSnrtResultTcs, string webPageUrl)
            : base(navigationService)
        {
            Context = new BaseSnrtLoadingViewModel(webPageUrl);

            // Both tasks are started and discarded, so the constructor returns at once and neither
            // task is awaited by the caller.
            _ = Task.Run(Context.ProceedStepAsync);
            _ = Task.Run(() => WaitSnrtResultAsync(waitSnrtResultTcs.Task));
        }

        private async Task WaitSnrtResultAsync(Task<ResultModel> task)
        {
            ResultModel snrtResult = await task;

            Context.TerminateLoading();
            // A fixed 300 ms pause separates stopping the loading animation from replacing the
            // view.
            await Task.Delay(300);

            // The navigation is moved to the main thread because this method runs on a thread-pool
            // task.
            await DeviceExtensions.InvokeOnMainThreadAsync(async () =>
            {
                var view = SnrtHelper.GetView(snrtResult, NavigationService, Context.WebPageUrl);
                await NavigationService.PushAndReplaceViewAsync(view);
            });
        }
    }
}
