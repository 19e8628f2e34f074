/*
 * Shows a bottom popup with a list collection and a name entry, and resolves with a PopupResult
 * when closed. Visibility changes on the entry container and the collection either focus the entry
 * or scroll the collection back to its first item. The private _action field records the last
 * entry handler that ran, and KeyboardStateChanged reads it to decide whether to hide the entry.
 */
using System;

using Autofac;

using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Popups.Base;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.ViewModels.Popups;

using System.Threading.Tasks;
using ComponentModel = System.ComponentModel;

namespace Dralevik.Mobile.Popups
{
    [ScreenName("edit_item")]
    public partial class EditTagSavingPopup : BasePopup<PopupResult>
    {
        /// <summary>
        /// Holds the name of the last handler that ran, either OnSaveListClicked or
        /// OnEntryUnfocused; it is never cleared.
        /// </summary>
        string _action;
        /// <summary>
        /// The popup's default result is PopupResult.Close, and its height is 280 or 310 depending
        /// on the platform.
        /// </summary>
        public EditTagSavingPopup() : 
            base(PopupResult.Close, new BottomPopupStrategy(DeviceExtensions.OnPlatform(280, 310), 0), 10)
        {
            InitializeComponent();

            if (DeviceInfoService.IsXFamily())
            {
                BottomSpacingRow.Height = 35;
            }
        }

        private IDeviceInfoService DeviceInfoService => DependencyService.Container.Resolve<IDeviceInfoService>();

        EditTagSavingViewModel ViewModel => BindingContext as EditTagSavingViewModel;

        private void OnSaveButtonClicked(object sender, EventArgs e)
        {
            TrackClickEvent("save");
            // Closing with AutoClose rather than the default Close lets the caller tell a save
            // apart from a dismissal.
            Close(PopupResult.AutoClose);
        }

        private void OnEntryPropertyChanged(object sender, ComponentModel.PropertyChangedEventArgs e)
        {
            // Focuses the entry only when its container has just become visible and the entry does
            // not already have focus.
            if (e.PropertyName == "IsVisible" && EntryContainer.IsVisible && !ListNameEntry.IsFocused)
            {
                ListNameEntry.Focus();
            }
        }

        private async void OnCollectionPropertyChanged(object sender, ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsVisible" && Collection.IsVisible)
            {
                await Task.Delay(300);
                // Scrolls to item index 0, with group index -1 meaning the list is not grouped.
                Collection.ScrollTo(0, -1, Xamarin.Forms.ScrollToPosition.MakeVisible, true);
            }
        }

        private void OnSaveListClicked(object sender, EventArgs e)
        {
            // The action is recorded before the command runs and before Unfocus fires
            // OnEntryUnfocused, which then overwrites it.
            _action = nameof(OnSaveListClicked);
            ViewModel?.CreateNewListCommand.Execute(null);
            ListNameEntry.Unfocus();
        }

        protected override async void KeyboardStateChanged(KeyboardState state)
        {
            base.KeyboardStateChanged(state);

            if (state == KeyboardState.Closed)
            {
                // Add delay to ensure the animation is completed
                await Task.Delay(500);
                // On manually unfocus entry
                Collection.ScrollTo(0, -1, Xamarin.Forms.ScrollToPosition.MakeVisible, true);
            }
            else if(_action == nameof(OnEntryUnfocused))
            {
                // This runs only for keyboard states other than Closed, and only after an unfocus
                // was the last recorded action.
                ViewModel.IsEntryVisible = false;
            }
        }

        private void OnEntryUnfocused(object sender, Xamarin.Forms.FocusEventArgs e)
        {
            _action = nameof(OnEntryUnfocused);
        }

        private void OnOutsideClick(object sender, EventArgs e)
        {
            ViewModel.IsEntryVisible = false;
        }

    }
}
