/*
 * Describes the device and app as a JSON string or as a string dictionary. Both forms come from a
 * private model that reads IDeviceInfoService on each call. Nothing is cached, so every call
 * queries the service again.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Interfaces.Services;

namespace Dralevik.Mobile.Helpers
{
    public static class MobileAgentHelper
    {
        public static string GetMobileAgentString(IDeviceInfoService deviceInfoService)
        {
            var model = new MobileAgentModel(deviceInfoService);

            // Newtonsoft uses the property names by default, so the JSON keys match the dictionary
            // keys below.
            return JsonConvert.SerializeObject(model);
        }

        public static Dictionary<string, string> GetMobileAgentDictionary(IDeviceInfoService deviceInfoService)
        {
            var model = new MobileAgentModel(deviceInfoService);

            return new Dictionary<string, string>
            {
                { "Platform", model.Platform },
                { "OSVersion", model.OSVersion },
                { "DeviceType", model.DeviceType },
                { "DeviceModel", model.DeviceModel },
                { "AppVersion", model.AppVersion }
            };
        }

        /// <summary>
        /// Captures all five values at construction, so one call sees a consistent snapshot of the
        /// device.
        /// </summary>
        private class MobileAgentModel
        {
            public string Platform { get; }

            public string OSVersion { get; }

            public string DeviceType { get; }

            public string DeviceModel { get; }

            public string AppVersion { get; }

            public MobileAgentModel(IDeviceInfoService deviceInfoService)
            {
                Platform = deviceInfoService.GetPlatformName();
                OSVersion = deviceInfoService.GetOSVersion();
                // The value comes from the OnDevice extension applied to the two literals, not
                // from the device service.
                DeviceType = "phone".OnDevice("tablet");
                DeviceModel = deviceInfoService.GetDeviceModel();
                AppVersion = deviceInfoService.GetApplicationVersion();
            }
        }
    }
}
