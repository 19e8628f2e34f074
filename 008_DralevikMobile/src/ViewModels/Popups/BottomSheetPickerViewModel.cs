/*
 * Lets the user pick one item from a grouped menu shown in a bottom sheet. Picking an enabled item
 * toggles it, keeps it as SelectedResult and closes the popup with Ok.
 */
using System.Windows.Input;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Models.Filter;
using Xamarin.Forms;

namespace Dralevik.Mobile.ViewModels.Popups
{
    public class BottomSheetPickerViewModel : BasePopupViewModel<PopupResult>
    {
        private ICommand _menuItemSelectedСommand;
        private GroupedSelectionItemModel _menuItems;

        public GroupedSelectionItemModel MenuItems
        {
            get { return _menuItems; }
            set { SetField(ref _menuItems, value, nameof(MenuItems)); }
        }

        /// <summary>
        /// The command is created on first access and reused afterwards.
        /// </summary>
        public ICommand MenuItemSelectedСommand =>
            _menuItemSelectedСommand ??
            (_menuItemSelectedСommand = new Command<SelectionItemModel>(OnMenuItemSelected));

        public SelectionItemModel SelectedResult { get; private set; }

        public string Title { get; }

        public BottomSheetPickerViewModel(string title)
        {
            Title = title;
        }

        private void OnMenuItemSelected(SelectionItemModel menuItem)
        {
            // The click is tracked before the enabled check. Taps on disabled items are still
            // recorded but leave the selection and the popup unchanged.
            TrackClickEvent(menuItem.Name.ToLowerUnderscoreCase());

            if (menuItem.IsEnabled)
            {
                menuItem.ToggleSelectionCommand.Execute(menuItem);

                SelectedResult = menuItem;
                // With no CloseAction assigned, the result is stored but nothing is closed.
                CloseAction?.Invoke(PopupResult.Ok);
            }
        }
    }
}
