/*
 * Base for features decided on the device rather than fetched. GetFeature puts the current user in
 * a group, computed as UserId modulo the subclass's Modulo, and passes that group to the
 * subclass's GetConfig. Example: UserId 17 with Modulo 4 gives group 1. A zero UserId or a Modulo
 * below 1 throws InvalidOperationException.
 */
using System;
using Dralevik.Mobile.Interfaces;

namespace Dralevik.Mobile.Services.ConfigurationFeatures.LocalFeatures
{
    public abstract class LocalFeatureService
    {
        public abstract int Modulo { get; }

        public object GetFeature()
        {
            var userGroup = GetUserGroup();
            return GetConfig(userGroup);
        }

        protected abstract object GetConfig(int userGroup);

        protected virtual int GetUserGroup()
        {
            if (SharedPreferences.UserId == 0)
            {
                throw new InvalidOperationException("UserId invalid");
            }

            if (Modulo < 1)
            {
                throw new InvalidOperationException("Modulo less 1");
            }

            return SharedPreferences.UserId % Modulo;
        }

        private ISharedPreferences SharedPreferences => DependencyService.Container.Resolve<ISharedPreferences>();
    }
}
