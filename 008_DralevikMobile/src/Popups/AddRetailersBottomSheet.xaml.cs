/*
 * Keeps the store list in step with the search text and the view model's selection set. The list
 * is refreshed when a view model is bound and on every search edit. Each tap flips one store id in
 * SelectedRetailers together with that item's IsSelected flag, so the list and the set stay
 * matched.
 */
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Popups.Base;
using Dralevik.Mobile.ViewModels.Items;
using Dralevik.Mobile.ViewModels.Popups;
using Xamarin.Forms;

namespace Dralevik.Mobile.Popups
{
    /// <summary>
    /// Picks the favourite stores: the store list with letter index and search, where each tap
    /// toggles a store in the view model's SelectedRetailers. Apply closes with Ok.
    /// </summary>
    [ScreenName("add_favorite_stores")]
    public partial class AddRetailersBottomSheet : BasePopup<PopupResult>
    {
        private AddRetailersBottomSheetViewModel ViewModel => BindingContext as AddRetailersBottomSheetViewModel;

        public AddRetailersBottomSheet() : base(PopupResult.None, new BottomPopupStrategy(0.9), 10)
        {
            InitializeComponent();

            // Set after InitializeComponent, because RetailersView exists only once the XAML has
            // been loaded.
            RetailersView.SelectRetailerCommand = new Command<SimpleRetailerViewModel>(OnRetailerSelected);
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            if (ViewModel != null)
            {
                UpdateRetailers();
            }
        }

        private void OnSearchTextChanged(object sender, TextChangedEventArgs e)
        {
            UpdateRetailers();
        }

        private void UpdateRetailers()
        {
            // When no view model is bound, null is passed as the selection.
            RetailersView.UpdateResult(SearchEntry.Text, false, ViewModel?.SelectedRetailers, true);
        }

        private void OnRetailerSelected(SimpleRetailerViewModel retailer)
        {
            // A tap that comes before a view model is bound, or with no item, changes nothing.
            if (ViewModel == null || retailer == null)
            {
                return;
            }

            // For example, if id 7 is in the set, a tap removes it and unmarks the item, and the
            // next tap adds 7 back and marks it again.
            if (ViewModel.SelectedRetailers.Contains(retailer.Id))
            {
                ViewModel.SelectedRetailers.Remove(retailer.Id);
                retailer.IsSelected = false;
            }
            else
            {
                ViewModel.SelectedRetailers.Add(retailer.Id);
                retailer.IsSelected = true;
            }
        }
    }
}
