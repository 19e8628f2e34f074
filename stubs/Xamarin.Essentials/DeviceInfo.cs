// Stand-in for Xamarin.Essentials: the platform and idiom that the Xamarin.Forms host reports.
using System;
using Xamarin.Forms;

namespace Xamarin.Essentials
{
    public static class DeviceInfo
    {
        public static DevicePlatform Platform => DevicePlatform.Create(Device.RuntimePlatform);

        public static DeviceIdiom Idiom
        {
            get
            {
                switch (Device.Idiom)
                {
                    case TargetIdiom.Phone:
                        return DeviceIdiom.Phone;
                    case TargetIdiom.Tablet:
                        return DeviceIdiom.Tablet;
                    case TargetIdiom.Desktop:
                        return DeviceIdiom.Desktop;
                    case TargetIdiom.TV:
                        return DeviceIdiom.TV;
                    case TargetIdiom.Watch:
                        return DeviceIdiom.Watch;
                    default:
                        return DeviceIdiom.Unknown;
                }
            }
        }
    }

    public readonly struct DevicePlatform : IEquatable<DevicePlatform>
    {
        private readonly string _name;

        private DevicePlatform(string name)
        {
            // A null name becomes empty here, where Xamarin.Essentials throws
            // ArgumentNullException for null and ArgumentException for empty.
            _name = name ?? string.Empty;
        }

        public static DevicePlatform Android { get; } = new DevicePlatform(nameof(Android));

        public static DevicePlatform iOS { get; } = new DevicePlatform(nameof(iOS));

        public static DevicePlatform Unknown { get; } = new DevicePlatform(nameof(Unknown));

        public static DevicePlatform Create(string devicePlatform) => new DevicePlatform(devicePlatform);

        public bool Equals(DevicePlatform other) => string.Equals(_name ?? string.Empty, other._name ?? string.Empty, StringComparison.Ordinal);

        public override bool Equals(object obj) => obj is DevicePlatform other && Equals(other);

        public override int GetHashCode() => (_name ?? string.Empty).GetHashCode();

        public override string ToString() => _name ?? string.Empty;

        public static bool operator ==(DevicePlatform left, DevicePlatform right) => left.Equals(right);

        public static bool operator !=(DevicePlatform left, DevicePlatform right) => !left.Equals(right);
    }

    public readonly struct DeviceIdiom : IEquatable<DeviceIdiom>
    {
        private readonly string _name;

        private DeviceIdiom(string name)
        {
            // Null becomes empty here too, where Xamarin.Essentials throws for a null or empty
            // idiom name.
            _name = name ?? string.Empty;
        }

        public static DeviceIdiom Phone { get; } = new DeviceIdiom(nameof(Phone));

        public static DeviceIdiom Tablet { get; } = new DeviceIdiom(nameof(Tablet));

        public static DeviceIdiom Desktop { get; } = new DeviceIdiom(nameof(Desktop));

        public static DeviceIdiom TV { get; } = new DeviceIdiom(nameof(TV));

        public static DeviceIdiom Watch { get; } = new DeviceIdiom(nameof(Watch));

        public static DeviceIdiom Unknown { get; } = new DeviceIdiom(nameof(Unknown));

        public bool Equals(DeviceIdiom other) => string.Equals(_name ?? string.Empty, other._name ?? string.Empty, StringComparison.Ordinal);

        public override bool Equals(object obj) => obj is DeviceIdiom other && Equals(other);

        public override int GetHashCode() => (_name ?? string.Empty).GetHashCode();

        public override string ToString() => _name ?? string.Empty;

        public static bool operator ==(DeviceIdiom left, DeviceIdiom right) => left.Equals(right);

        public static bool operator !=(DeviceIdiom left, DeviceIdiom right) => !left.Equals(right);
    }
}
