/*
 * Reports an app session to the authorization API and stores the returned session ID in static
 * fields that every instance shares.
 */
using System.Threading.Tasks;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Services.API;

namespace Dralevik.Mobile.Services
{
    public class TrackSessionService
    {
        /// <summary>
        /// This flag is static, so after one success, later calls from any instance continue the
        /// same session.
        /// </summary>
        private static bool _shouldOpenNewSession = true;
        private readonly AuthorizationAPIService _authorizationAPIService;
        public static LaunchAppType LaunchAppType;
        public static int SessionId;

        public TrackSessionService(AuthorizationAPIService authorizationAPIService)
        {
            _authorizationAPIService = authorizationAPIService;
        }

        public async Task<bool> TrackSessionAsync()
        {
            var responseModel = await _authorizationAPIService.TrackSessionAsync(LaunchAppType, _shouldOpenNewSession);
            if (responseModel.Success && responseModel.Data != null)
            {
                _shouldOpenNewSession = false;
                SessionId = responseModel.Data.Id;
            }
            else
            {
                // A success with no data counts as failure, so the flag stays set and the next
                // call asks for a new session again.
                responseModel.Success = false;
            }

            return responseModel.Success;
        }
    }
}
