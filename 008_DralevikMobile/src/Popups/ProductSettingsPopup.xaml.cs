/*
 * Code-behind for a bottom popup, closing with PopupResult.None by default, that hosts a list and
 * an entry for naming a new list. A handler attached in the constructor and removed in
 * OnDisappearing watches the entry container's visibility to focus the entry or scroll the list.
 * Hiding the keyboard scrolls the list back to its first item.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Controls;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Popups.Base;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.ViewModels.Popups;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ScrollToPosition = Xamarin.Forms.ScrollToPosition;
using DependencyService = Dralevik.Mobile.Services.DependencyService;

namespace Dralevik.Mobile.Popups
{
    [ScreenName("edit_item")]
    public partial class ProductSettingsPopup : BasePopup<PopupResult>
    {
        /// <summary>
        /// Starts false and is set only when the entry gets focus, so focusing happens at most once
        /// per popup instance.
        /// </summary>
        private bool _previousVisibleValue;

        private ProductSettingsPopupViewModel ViewModel => BindingContext as ProductSettingsPopupViewModel;

        public ProductSettingsPopup() : base(PopupResult.None, new BottomPopupStrategy(0, 0), 10)
        {
            InitializeComponent();

            EntryContainer.PropertyChanged += OnEntryContainerPropertyChanged;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            var safeAreaBottom = DependencyService.Container.Resolve<IDeviceInfoService>().GetSafeArea();

            // Lifts the save button above the bottom safe-area inset, e.g. an inset of 34 gives a
            // bottom margin of 54.
            SaveButton.Margin = new Thickness(0, 0, 0, 20 + safeAreaBottom.Bottom);
        }

        protected override async void KeyboardStateChanged(KeyboardState state)
        {
            base.KeyboardStateChanged(state);

            if (state == KeyboardState.KeyboardDidHide || state == KeyboardState.KeyboardWillHide)
            {
                // Covers both hide notifications, so the scroll can run twice, half a second after
                // each.
                await Task.Delay(500);
                CollectionLists.ScrollTo(0, -1, ScrollToPosition.Start);
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            EntryContainer.PropertyChanged -= OnEntryContainerPropertyChanged;
        }

        private async void OnEntryContainerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(IsVisible))
            {
                await Task.Delay(300);

                // True only when the stored value is false and the container is now visible; any
                // other visibility change scrolls to the top instead.
                if (!_previousVisibleValue && _previousVisibleValue != EntryContainer.IsVisible)
                {
                    ListNameEntry.Focus();
                    _previousVisibleValue = EntryContainer.IsVisible;
                }
                else
                {
                    CollectionLists.ScrollTo(0, -1, ScrollToPosition.Start);
                }
            }
        }

        private void OnSaveListClicked(object sender, EventArgs e)
        {
            ViewModel?.CreateNewListCommand.Execute(null);
            ListNameEntry.Unfocus();
        }

        private void OnOutSideClicked(object sender, EventArgs e)
        {
            // Tapping outside the entry discards the typed name and hides the entry.
            ViewModel?.ListName.Clear();
            ListNameEntry.Unfocus();
            ViewModel.IsEntryVisible = false;
        }
    }
}
