// Stand-in for Xamarin.Essentials: the main display as the Xamarin.Forms host reports it.
using Xamarin.Forms;

namespace Xamarin.Essentials
{
    public static class DeviceDisplay
    {
        /// <summary>
        /// Orientation and rotation are not reported here, unlike Xamarin.Essentials' DisplayInfo.
        /// </summary>
        public static DisplayInfo MainDisplayInfo =>
            new DisplayInfo(Device.Info.PixelScreenSize.Width, Device.Info.PixelScreenSize.Height, Device.Info.ScalingFactor);
    }

    public readonly struct DisplayInfo
    {
        public DisplayInfo(double width, double height, double density)
        {
            Width = width;
            Height = height;
            Density = density;
        }

        public double Width { get; }

        public double Height { get; }

        public double Density { get; }
    }
}
