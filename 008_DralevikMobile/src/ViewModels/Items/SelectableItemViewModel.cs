/*
 * Base for selectable list items: a change-notifying selection flag plus a default flag that only
 * subclasses can set.
 */
using Dralevik.Mobile.ViewModels.Base;

namespace Dralevik.Mobile.ViewModels.Items
{
    public class SelectableItemViewModel : ExtendedBindableObject
    {
        private bool _isSelected;

        public bool IsDefault { get; protected set; }

        public bool IsSelected
        {
            get => _isSelected;
            set => SetField(ref _isSelected, value);
        }
    }
}
