/*
 * Places orders and pages through past orders through OrderAPIService, reducing each response to a
 * tuple. DoOrderAsync runs on the thread pool and reads the device and user ids there. It returns
 * the server's validity and message, or false with the response's user error message.
 * GetOrdersAsync returns (true, list) only when the call and payload succeed with a list, else
 * (false, null).
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Models.RequestModels;
using Dralevik.Mobile.Models.ResponseModel;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.Services.API;

namespace Dralevik.Mobile.Managers
{
    public class OrderManager
    {
        /// <summary>
        /// These properties resolve from the container on each access rather than caching an
        /// instance.
        /// </summary>
        private OrderAPIService OrderApiService => DependencyService.Container.Resolve<OrderAPIService>();

        private ISharedPreferences SharedPreferences => DependencyService.Container.Resolve<ISharedPreferences>();

        private IDeviceInfoService DeviceInfoService => DependencyService.Container.Resolve<IDeviceInfoService>();


        public async Task<(bool isValid, string message)> DoOrderAsync(OrderRequestModel model)
        {
            var result = await Task.Run(async () =>
            {
                var deviceId = DeviceInfoService.GetDeviceId();
                var userId = SharedPreferences.UserId;

                var resp = await OrderApiService.DoOrderAsync(userId, deviceId, model);
                // The server's IsValid may itself be false with a message; the fallback covers
                // failed calls or empty data.
                return resp.Success && resp.Data != null ? (resp.Data.IsValid, resp.Data.Message) : (false, resp.UserErrorMessage);
            });

            return result;
        }

        public async Task<(bool isSuccess, List<PurchaseResponseModel> orders)> GetOrdersAsync(int page, int perPage)
        {
            var resp = await OrderApiService.GetOrdersAsync(page, perPage);
            return resp.Success && resp.Data != null && resp.Data.IsSuccess && resp.Data.Data != null ? (true, resp.Data.Data) : (false, null);
        }
    }
}
