using System.Reflection;
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Interfaces.Services;
using Xamarin.Forms;

namespace Dralevik.Mobile.Pages.Native.TormeTor
{
    /// <summary>
    /// A screen inside a native bottom sheet; the extension navigation service stacks these and
    /// tells the current one when the orientation changes.
    /// </summary>
    public class BaseNativeView : ContentView
    {
        public string ScreenName { get; set; }

        protected IDeviceInfoService DeviceService => Services.DependencyService.Container.Resolve<IDeviceInfoService>();

        protected bool IsXFamily => DeviceService.IsXFamily();

        protected Size ScreenSize => DeviceService.GetScreenSize();

        public BaseNativeView()
        {
            // The attribute gives the initial screen name; an object initializer may replace it.
            ScreenName = GetType().GetCustomAttribute<ScreenNameAttribute>(false)?.Name;
        }

        /// <summary>
        /// Hook called when the view is shown and on each turn to landscape; the base view keeps
        /// its layout, views with orientation-dependent margins override it.
        /// </summary>
        public virtual void PrepareViewForLandscapeOrientation()
        {
        }

        /// <summary>
        /// Hook called when the view is shown and on each turn to portrait; see
        /// PrepareViewForLandscapeOrientation.
        /// </summary>
        public virtual void PrepareViewForPortraitOrientation()
        {
        }
    }
}
