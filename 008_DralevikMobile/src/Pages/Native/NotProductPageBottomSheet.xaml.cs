/*
 * Shows a bottom sheet whose result goes back through the TaskCompletionSource handed to the base
 * class. Construction binds a view model named for analytics, adjusts bottom spacing to the
 * device's safe area and logs a page view. The button handler closes it with PopupResult.Ok and
 * "yes".
 */
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Models.Native;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.Utils;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DependencyService = Dralevik.Mobile.Services.DependencyService;

namespace Dralevik.Mobile.Pages.Native
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NotProductPageBottomSheet : NativeBottomSheet
    {
        public NotProductPageBottomSheet(TaskCompletionSource<PopupResult> taskCompletionSource) : base(taskCompletionSource)
        {
            InitializeComponent();
            BindingContext = new NotProductPageViewModel() { PageName = "not_product_popup" };
            var safeArea = DependencyService.Container.Resolve<IDeviceInfoService>().GetSafeArea();
            // Only a nonzero bottom safe-area inset sets the spacer row to 35; otherwise the row
            // keeps its XAML height.
            if(safeArea.Bottom != 0)
            {
                BottomSpacingRow.Height = 35;
            }

            AnalyticsService.Instance.LogAloomaEvent("page_view", "not_product_popup", false, null);
        }

        void OnButtonClick(object sender, EventArgs e) => CloseWithAnimation(PopupResult.Ok, "yes");
    }
}
