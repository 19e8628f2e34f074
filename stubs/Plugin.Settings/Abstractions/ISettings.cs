// Stand-in for Plugin.Settings.Abstractions: typed values under a key, in the settings file named
// fileName (the default file when it is null).
using System;

namespace Plugin.Settings.Abstractions
{
    public interface ISettings
    {
        string GetValueOrDefault(string key, string defaultValue, string fileName = null);

        bool GetValueOrDefault(string key, bool defaultValue, string fileName = null);

        int GetValueOrDefault(string key, int defaultValue, string fileName = null);

        long GetValueOrDefault(string key, long defaultValue, string fileName = null);

        DateTime GetValueOrDefault(string key, DateTime defaultValue, string fileName = null);

        bool AddOrUpdateValue(string key, string value, string fileName = null);

        bool AddOrUpdateValue(string key, bool value, string fileName = null);

        bool AddOrUpdateValue(string key, int value, string fileName = null);

        bool AddOrUpdateValue(string key, long value, string fileName = null);

        bool AddOrUpdateValue(string key, DateTime value, string fileName = null);
    }
}
