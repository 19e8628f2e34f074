/*
 * Puts a device into one of seven groups for a local feature by hashing its device ID. GetConfig
 * then packs that group into a model together with the group count.
 */
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Services.ConfigurationFeatures.LocalFeatures.Models;
using System;

namespace Dralevik.Mobile.Services.ConfigurationFeatures.LocalFeatures
{
    public class GetStartedFeatureService : LocalFeatureService
    {
        public override int Modulo => 7;

        protected override object GetConfig(int userGroup)
        {
            return new GetStartedFeatureModel
            {
                Group = userGroup,
                Modulo = this.Modulo
            };

        }

        protected override int GetUserGroup()
        {
            var deviceInfoService = DependencyService.Container.Resolve<IDeviceInfoService>();
            var deviceId = deviceInfoService.GetDeviceId();
            var hashString = deviceId.GetHashCode();
            // Abs keeps the remainder between 0 and 6. For example, a hash of -23 gives 23 % 7 =
            // 2.
            var result = Math.Abs(hashString) % this.Modulo;

            return (int)result;
        }
    }
}
