/*
 * Developer screen that takes an HTTP code, a response code and a message from the user and passes
 * them to UtilAPIService.RaiseBackendErrorAsync when the send command runs.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.Services.API;
using Dralevik.Mobile.ViewModels.Base;

namespace Dralevik.Mobile.ViewModels
{
    public class DevAdminViewModel : BasePageViewModel
    {
        private string _httpCode;
        private string _responseCode;
        private string _responseMessage;
        private ICommand _sendRequestCommand;

        public string HttpCode
        {
            get => _httpCode;
            set => SetField(ref _httpCode, value);
        }

        public string ResponseCode
        {
            get => _responseCode;
            set => SetField(ref _responseCode, value);
        }

        public string ResponseMessage
        {
            get => _responseMessage;
            set => SetField(ref _responseMessage, value);
        }

        public ICommand SendRequestCommand => _sendRequestCommand ??= new AsyncCommand(OnSendRequestCommand);


        public DevAdminViewModel()
        {
            Title = "Dev Admin";
            CanGoBack = true;
        }

        private async Task OnSendRequestCommand()
        {
            // Resolved from the container on each send.
            var utilAPIService = DependencyService.Container.Resolve<UtilAPIService>();
            // The parse result is not checked, so empty or non-numeric text such as "abc" sends 0
            // as the HTTP code.
            int.TryParse(HttpCode, out var httpCode);
            await utilAPIService.RaiseBackendErrorAsync(httpCode, ResponseCode, ResponseMessage);

        }
    }
}
