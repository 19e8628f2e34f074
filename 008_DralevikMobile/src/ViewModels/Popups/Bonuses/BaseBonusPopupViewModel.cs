/*
 * Shared view model for bonus popups. It holds a description and a value, offers a collect action
 * that logs a click and closes with an Ok result, and offers a terms action that opens the terms
 * in a browser while the popup stays open.
 */
using System.Windows.Input;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Services;
using Xamarin.Forms;
using DependencyService = Dralevik.Mobile.Services.DependencyService;

namespace Dralevik.Mobile.ViewModels.Popups.Bonuses
{
    public class BaseBonusPopupViewModel : BasePopupViewModel<PopupResult>
    {
        private ICommand _collectCommand;
        private ICommand _showTermsCommand;

        private WebBrowserLauncher WebBrowserLauncher => DependencyService.Container.Resolve<WebBrowserLauncher>();
        /// <summary>
        /// Plain auto-properties that raise no change notification, so they should be set before
        /// binding.
        /// </summary>
        public string Description { get; set; }
        public string Value { get; set; }
        
        public ICommand CollectCommand => _collectCommand ?? (_collectCommand = new Command(OnCollectCommand));
        public ICommand ShowTermsCommand => _showTermsCommand ?? (_showTermsCommand = new AsyncCommand(OnShowTermsCommand));

        private void OnCollectCommand()
        {
            TrackClickEvent("collect");
            ClosePopup(PopupResult.Ok);
        }

        private async System.Threading.Tasks.Task OnShowTermsCommand()
        {
            TrackClickEvent("terms");
            await WebBrowserLauncher.OpenTermsAndConditionsAsync();
        }
    }
}
