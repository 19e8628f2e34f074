/*
 * Shows a bottom-sheet popup and sizes its bottom strategy from the bound view model's menu item
 * count each time the binding context changes.
 */
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Popups.Base;
using Dralevik.Mobile.ViewModels.Popups;
using Xamarin.Essentials;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Popups
{
    [ScreenName("bottom_sheet_picker")]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BottomSheetPicker : BasePopup<PopupResult>
    {
        const int SummaryContainerSpacings = 150;
        const int CellSize = 50;

        BottomSheetPickerViewModel ViewModel => BindingContext as BottomSheetPickerViewModel;

        public BottomSheetPicker() : base(PopupResult.None, new BottomPopupStrategy(), 10)
        {
            InitializeComponent();            
        }        

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // The view model is null when the binding context is not a BottomSheetPickerViewModel,
            // so sizing is skipped.
            if (ViewModel != null)
            {
                // Example: 4 items give 4 * 50 + 150 = 350. The cast relies on the
                // BottomPopupStrategy passed in the constructor.
                var expectedHeight = ViewModel.MenuItems.Count * CellSize + SummaryContainerSpacings;
                ((BottomPopupStrategy)Strategy).DelayedInitialization(expectedHeight);
            }            
        }
    }
}
