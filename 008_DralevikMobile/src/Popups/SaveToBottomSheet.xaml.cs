/*
 * Bottom sheet popup for picking lists to save to, where the save button closes it with an Ok
 * result. When its binding context is set it subscribes to the view model's MyLists collection
 * changes, and it unsubscribes in Close before the base close runs. When an item is added, it
 * waits briefly and scrolls the list control to the first item of its items source.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.ViewModels.Items;
using Dralevik.Mobile.ViewModels.Popups;
using Xamarin.Forms;
using Dralevik.Mobile.Controls;
using Dralevik.Mobile.Popups.Base;

namespace Dralevik.Mobile.Popups
{
    [Obsolete]
    [ScreenName("save_to")]
    public partial class SaveToBottomSheet
    {
        private const int OFFSET_WITHOUT_BOTTOM_PADDING = 25;

        private SaveToSheetViewModel ViewModel => BindingContext as SaveToSheetViewModel;

        public SaveToBottomSheet() : base(PopupResult.Close, new BottomPopupStrategy(0.8), 10)
        {
            InitializeComponent();

            var currentPage = Services.DependencyService.Container.Resolve<Interfaces.Services.INavigationService>().CurrentPage;
            // Example: with a bottom padding of 0 (below 0.2) the height is 0 + BottomSpacing +
            // 25; with a padding of 34 it is 34 + BottomSpacing + 15.
            BottomSpacingRow.Height = currentPage.Padding.Bottom + ((BottomPopupStrategy) Strategy).BottomSpacing +
                                      (currentPage.Padding.Bottom < 0.2 ? OFFSET_WITHOUT_BOTTOM_PADDING : 15);
        }

        private void OnSaveButtonClicked(object sender, EventArgs e)
        {
            Close(PopupResult.Ok);
        }

        private async void OnCreateListClicked(object sender, EventArgs e)
        {
            // Focus on the name entry is requested 100 ms after the click rather than inside the
            // click handler.
            await Task.Delay(100);
            
            ListNameEntry.Focus();
        }

        private void OnListViewItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            if (e.SelectedItem != null)
            {
                if (sender is ListView listView)
                {
                    // Clearing the selection keeps rows from staying highlighted and lets the same
                    // row be picked again; the null check above ignores the event raised by this
                    // reset.
                    listView.SelectedItem = null;
                }
            }
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // Relies on the binding context being a SaveToSheetViewModel, since ViewModel is null
            // otherwise.
            ViewModel.MyLists.CollectionChanged += OnNewItemAdded;
        }

        protected override void Close(PopupResult result)
        {
            ViewModel.MyLists.CollectionChanged -= OnNewItemAdded;
            
            base.Close(result);
        }

        private async void OnNewItemAdded(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    {
                        if (ListsCollection.ItemsSource is ObservableCollection<ExtendedSelectableItemViewModel> it)
                        {
                            await Task.Delay(250);
                            // Scrolls to the first item of the source, not to the item reported in
                            // the event.
                            var newItem = it.FirstOrDefault();

                            if (newItem != null)
                            {
                                ListsCollection.ScrollTo(newItem, ScrollToPosition.Start, true);
                            }
                        }

                        break;
                    }
            }
        }
    }
}
