/*
 * Base for drop-down popups whose options are selectable item view models wrapping a model of type
 * T. Choosing a model through SelectItemCommand clears the previous selection, marks the matching
 * enabled option as selected and closes the popup with Ok. Selected reads back the model of the
 * selected option.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.ViewModels.Items;
using Xamarin.Forms;

namespace Dralevik.Mobile.ViewModels.Popups.DropDown
{
    public abstract class BaseDropDownViewModel<T> : BasePopupViewModel<PopupResult>
    {
        private ICommand _selectItemCommand;

        public ICommand SelectItemCommand => _selectItemCommand ?? (_selectItemCommand = new Command<T>(OnSelectItemCommand));

        public abstract List<ExtendedSelectableItemViewModel<T>> Options { get; }

        public T Selected => Options.FirstOrDefault(f => f.IsSelected).Model;

        protected virtual void OnSelectItemCommand(T selected)
        {
            var selectedTo = Options.FirstOrDefault(f => f.IsSelected);
            // Options are matched with Equals on the model, so the lookup depends on how T
            // compares.
            var selectedItem = Options.FirstOrDefault(f => f.Model.Equals(selected));
            
            if (selectedTo != null)
            {
                selectedTo.IsSelected = false;
            }

            if (selectedItem.IsEnabled)
            {
                if (selectedItem != null)
                {
                    selectedItem.IsSelected = true;
                }

                ClosePopup(PopupResult.Ok);
            }
        }
    }
}
