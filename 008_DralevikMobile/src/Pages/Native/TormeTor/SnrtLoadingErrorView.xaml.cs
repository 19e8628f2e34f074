/*
 * Fixed-height error view that, once bound to a bottom-sheet view model and given a screen name,
 * tracks that screen and passes the name to the view model.
 */
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Models.Native;
using Dralevik.Mobile.Styles;
using Xamarin.Forms;

namespace Dralevik.Mobile.Pages.Native.TormeTor
{
    public partial class SnrtLoadingErrorView : BaseNativeView
    {
        public SnrtLoadingErrorView()
        {
            InitializeComponent();
            HeightRequest = 550d;
            ErrorView.BottomPaddingRow.Height = DeviceExtensions.OnDevice(IsXFamily ? 50 : 20, 20);
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // Any other binding context, or an empty ScreenName, skips tracking and leaves the
            // view model unchanged.
            if (!(BindingContext is BaseNativeBottomSheetViewModel viewModel) || string.IsNullOrEmpty(ScreenName))
                return;
            
            this.TrackScreenName(ScreenType.Screen, null, ScreenName);
            viewModel.PageName = ScreenName;
        }
    }
}
