/*
 * Named group of selection items that acts like a radio group once items are added through
 * AddRangeAndSubscribe.
 */
using System.Collections.Generic;
using System.Linq;

namespace Dralevik.Mobile.Models.Filter
{
    public class GroupedSelectionItemModel : List<SelectionItemModel>
    {
        public string GroupName { get; }

        public GroupedSelectionItemModel(string groupName)
        {
            GroupName = groupName;
        }

        public void AddRangeAndSubscribe(IEnumerable<SelectionItemModel> items)
        {
            var itemsList = items.ToList();

            // Items are subscribed only here; items added with Add or AddRange directly do not
            // take part in the group's selection handling.
            AddRange(itemsList);

            foreach (var item in itemsList)
                item.OnItemSelected += OnItemSelected;
        }

        private void OnItemSelected(object sender, bool isSelected)
        {
            HandleItemSelection((SelectionItemModel)sender, isSelected);
        }

        protected virtual void HandleItemSelection(SelectionItemModel currentItem, bool isSelected)
        {
            // Finds another selected item, ignoring the item that raised the event.
            var activeItem = this.FirstOrDefault(model => model.Selected && model != currentItem);

            // When the sender was just selected, any other selected item is cleared. When it was
            // just deselected, it is selected again, so toggling never leaves the group empty.
            if (isSelected && activeItem is not null)
                activeItem.Selected = false;
            else
                currentItem.Selected = true;
        }
    }
}
