// Stand-in for Mono.Android's Android.OS: bundles hold their values; Build describes this host as
// one Android 11 (API 30) phone.
using System;
using System.Collections.Generic;

namespace Android.OS
{
    public sealed class Bundle : Java.Lang.Object
    {
        private readonly Dictionary<string, object> _values;

        public Bundle()
        {
            _values = new Dictionary<string, object>();
        }

        public Bundle(Bundle other)
        {
            _values = new Dictionary<string, object>(other._values);
        }

        public bool ContainsKey(string key) => _values.ContainsKey(key);

        public void PutString(string key, string value) => _values[key] = value;

        public string GetString(string key) => _values.TryGetValue(key, out var value) ? value as string : null;

        public void PutParcelable(string key, Android.Content.IParcelable value) => _values[key] = value;

        public Java.Lang.Object GetParcelable(string key) => _values.TryGetValue(key, out var value) ? value as Java.Lang.Object : null;

        public void PutParcelableArray(string key, Android.Content.IParcelable[] value) => _values[key] = value;

        internal void Remove(string key) => _values.Remove(key);

    }

    public enum BuildVersionCodes
    {
        M = 23,
        N = 24,
        O = 26,
        P = 28,
        Q = 29,
        R = 30,
    }

    public static class Build
    {
        public static string Manufacturer => "Google";

        public static string Model => "Android SDK built for x86_64";

        public static class VersionCodes
        {
            public const int O = 26;
        }

        public static class VERSION
        {
            public static BuildVersionCodes SdkInt => BuildVersionCodes.R;

            public static string Release => "11";
        }
    }

    public class CancellationSignal : Java.Lang.Object
    {
        public bool IsCanceled { get; private set; }

        public void Cancel() => IsCanceled = true;
    }

    public sealed class Message : Java.Lang.Object
    {
        internal Action<Message> Target { get; set; }

        public Java.Lang.Object Obj { get; set; }

        /// <summary>
        /// Runs the target at once on the calling thread, and does nothing when there is no target;
        /// Android's sendToTarget queues the message on its Handler's looper instead.
        /// </summary>
        public void SendToTarget() => Target?.Invoke(this);
    }
}
