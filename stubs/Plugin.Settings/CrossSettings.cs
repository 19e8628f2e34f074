// Stand-in for Plugin.Settings: the settings of the running app.
using System;
using Plugin.Settings.Abstractions;

namespace Plugin.Settings
{
    public static class CrossSettings
    {
        private static readonly Lazy<ISettings> Implementation = new Lazy<ISettings>(() => new SettingsImplementation());

        public static ISettings Current => Implementation.Value;
    }
}
