/*
 * Each command is built on its first read and tied to one handler. Every handler tracks its click
 * and then completes the one shared source, so the first button tapped decides the result and
 * resumes the caller's await.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.ViewModels.Base;
using Xamarin.Forms;

namespace Dralevik.Mobile.Models.Native
{
    /// <summary>
    /// Choice shown before the in-app purchase: buy now (Ok), only save the item (Cancel) or close
    /// (Close). The answer completes the source the caller waits on.
    /// </summary>
    public class BuyOrSaveNativeViewModel : ExtendedBindableObject
    {
        /// <summary>
        /// Passed in by whoever awaits its Task; this view model only ever sets its result.
        /// </summary>
        private readonly TaskCompletionSource<PopupResult> _completionSource;
        private ICommand _buyCommand;
        private ICommand _saveCommand;
        private ICommand _closeCommand;

        public ICommand BuyCommand => _buyCommand ??= new Command(OnBuyCommand);

        public ICommand SaveCommand => _saveCommand ??= new Command(OnSaveCommand);

        public ICommand CloseCommand => _closeCommand ??= new Command(OnCloseCommand);

        public BuyOrSaveNativeViewModel(TaskCompletionSource<PopupResult> completionSource)
        {
            _completionSource = completionSource;
        }

        private void OnBuyCommand()
        {
            TrackClickEvent("buy");
            // TrySetResult rather than SetResult: once the source is complete, a later tap on any
            // button returns false instead of throwing, so the first answer stands.
            _completionSource.TrySetResult(PopupResult.Ok);
        }

        private void OnSaveCommand()
        {
            TrackClickEvent("save");
            _completionSource.TrySetResult(PopupResult.Cancel);
        }

        private void OnCloseCommand()
        {
            TrackClickEvent("cross");
            _completionSource.TrySetResult(PopupResult.Close);
        }
    }
}
