/*
 * Selectable list entry that wraps a ListModel and adds a bindable visibility flag.
 */
using Dralevik.Mobile.Models.ResponseModels.Lists;

namespace Dralevik.Mobile.ViewModels.Items.Selectable
{
    public class ExtensionListSelectableItemViewModel : ExtendedSelectableItemViewModel
    {
        public ListModel List { get; }

        /// <summary>
        /// Entries start visible until a caller hides them through the notifying setter.
        /// </summary>
        private bool _isVisible = true;

        public bool IsVisible
        {
            get => _isVisible;
            set => SetField(ref _isVisible, value);
        }
        
        public ExtensionListSelectableItemViewModel(ListModel list, bool isDefault = false) : base(isDefault)
        {
            List = list;
        }

        /// <summary>
        /// Leaves List null, so code reading List must handle an entry that has no list behind it.
        /// </summary>
        public ExtensionListSelectableItemViewModel(bool isDefault = false) : base(isDefault)
        {
        }
    }
}
