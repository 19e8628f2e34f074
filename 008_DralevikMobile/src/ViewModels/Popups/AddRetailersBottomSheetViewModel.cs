/*
 * Holds the ids of retailers picked in a bottom sheet and turns their count into a badge string.
 * The badge is empty for no ids, the plain count from 1 to 99, and a capped label from 100 up. Any
 * change to the collection raises a change for the badge, so bound views refresh it.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Dralevik.Mobile.Enums;

namespace Dralevik.Mobile.ViewModels.Popups
{
    public class AddRetailersBottomSheetViewModel : BasePopupViewModel<PopupResult>
    {
        private const string MAX_VALUE = "99+";

        public ObservableCollection<int> SelectedRetailers { get; }

        public string CountOfSelectedStores
        {
            get
            {
                if (!SelectedRetailers.Any())
                    return string.Empty;

                // For example, 100 or more ids show "99+" and 42 ids show "42".
                if (SelectedRetailers.Count >= 100)
                    return MAX_VALUE;

                return SelectedRetailers.Count.ToString();
            }
        }

        public AddRetailersBottomSheetViewModel(List<int> selectedRetailers = null)
        {
            SelectedRetailers = selectedRetailers != null
                ? new ObservableCollection<int>(selectedRetailers)
                : new ObservableCollection<int>();

            // The handler is attached after the copy is built, so the starting ids raise no change
            // event.
            SelectedRetailers.CollectionChanged += (o, e) =>
            {
                OnPropertyChanged(nameof(CountOfSelectedStores));
            };
        }

        public override void OnAppearing()
        {
        }

        public override void OnDisappearing()
        {
        }
    }
}
