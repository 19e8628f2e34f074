/*
 * Code-behind for a bottom-anchored popup that loads its XAML layout, then resizes a spacing row
 * from the device's bottom safe-area inset.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Dralevik.Mobile.Popups.Base;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.Interfaces.Services;

namespace Dralevik.Mobile.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LogsFilterBottomSheet : BasePopup<PopupResult>
    {
        public LogsFilterBottomSheet() : base(PopupResult.None, new BottomPopupStrategy(0, 0), 10)
        {
            // Must run first, because it creates BottomSpacingRow from the XAML.
            InitializeComponent();
            // A nonzero bottom inset sets the row to 35; otherwise it keeps its XAML height.
            if (Services.DependencyService.Container.Resolve<IDeviceInfoService>().GetSafeArea().Bottom != 0)
            {
                BottomSpacingRow.Height = 35;
            }
        }
    }
}
