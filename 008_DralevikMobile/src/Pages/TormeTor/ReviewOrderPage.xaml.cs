/*
 * Shows the order_review screen and, once its XAML is loaded, lays out the review form for
 * portrait orientation from the device's screen size and IsXFamily result.
 */
using System.ComponentModel;
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Interfaces.Services;
using Xamarin.Forms.Xaml;
using DependencyService = Dralevik.Mobile.Services.DependencyService;


namespace Dralevik.Mobile.Pages.TormeTor
{
    [ScreenName("order_review")]
    public partial class ReviewOrderPage : BaseContentPage
    {
        /// <summary>
        /// Resolved from the container on every access, not cached.
        /// </summary>
        IDeviceInfoService DeviceService => DependencyService.Container.Resolve<IDeviceInfoService>();

        public ReviewOrderPage() : base(RuntimeContext.Application, SaveAreaType.JustTop)
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates ReviewOrderFormView from the XAML.
            ReviewOrderFormView.SetViewForPortraitOrientation(DeviceService.GetScreenSize(),
                DeviceService.IsXFamily());
        }
    }
}
