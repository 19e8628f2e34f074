/*
 * Popup view model that lets the user share a fixed text and link through a social service chosen
 * in the view. ShareCommand receives the service as its parameter, records a click event named by
 * that service's description, and asks ISharingService to share. When sharing reports false, an
 * alert popup asks the user to install the app, using GetSocialServiceName for the display name.
 * OnAppearing and OnDisappearing do nothing.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Services;

namespace Dralevik.Mobile.ViewModels.Popups
{
    public class DralevikPlusThanksBottomSheetViewModel : BasePopupViewModel<PopupResult>
    {
        #region Private properties

        private string _title;
        private ICommand _shareCommand;

        #endregion

        #region Public Properties

        /// <summary>
        /// Both services are resolved from the container on every access rather than stored.
        /// </summary>
        private ISharingService SharingService => DependencyService.Container.Resolve<ISharingService>();

        private IDialogService DialogService => DependencyService.Container.Resolve<IDialogService>();

        /// <summary>
        /// Created on first access and cached, so the view always binds to the same command
        /// instance.
        /// </summary>
        public ICommand ShareCommand => _shareCommand ?? (_shareCommand = new AsyncCommand<SocialService>(OnShareCommand));

        #endregion

        public string Title
        {
            get => _title;
            set => SetField(ref _title, value);
        }
        #region BaseSheetViewModel implementation

        public override void OnAppearing()
        {
        }

        public override void OnDisappearing()
        {
        }

        #endregion


        private async Task OnShareCommand(SocialService service)
        {
            // The event uses the enum value's description with the "social_media" category.
            TrackClickEvent(service.GetDescription(), "social_media");
            var isShared = await SharingService.ShareData(service, AppResources.KarmaPlusSharingText, "https://www.shopping-app.example");

            // A false result from ShareData is treated as the target app not being available.
            if (!isShared)
            {
                await DialogService.ShowPopup<PopupResult, AlertWithTitlePopupViewModel>(new AlertWithTitlePopupViewModel
                {
                    IsVisibleCloseButton = false,
                    Title = AppResources.WantToShareKarma,
                    Message = string.Format(AppResources.PleaseInstallApp, GetSocialServiceName(service)),
                    ButtonText = AppResources.Ok,
                    PageName = "error"
                });
            }
        }

        /// <summary>
        /// Maps each known service to the name shown in the install alert. Any other value returns
        /// an empty string, which leaves the name blank in the formatted message.
        /// </summary>
        private string GetSocialServiceName(SocialService service)
        {
            switch (service)
            {
                case SocialService.Email:
                    return "Email";
                case SocialService.Facebook:
                    return "Facebook";
                case SocialService.Twitter:
                    return "Twitter";
                case SocialService.Whatsapp:
                    return "Whatsapp";
                case SocialService.FacebookMessenger:
                    return "Facebook Messenger";
                default:
                    return string.Empty;
            }
        }
    }
}
