/*
 * Base for notification items that holds a collapsed-items count and a collapsed flag, and derives
 * two shadow flags from the count.
 */
using Dralevik.Mobile.ViewModels.Base;

namespace Dralevik.Mobile.ViewModels.Items
{
    public abstract class BaseNotificationViewModel : BaseViewModel
    {
        private int _collapsedItemsCount;

        public bool LastShadowIsVisible => _collapsedItemsCount >= 3;
        public bool MiddleShadowIsVisible => _collapsedItemsCount >= 2;

        public int CollapsedItemsCount
        {
            get => _collapsedItemsCount;
            set
            {
                SetField(ref _collapsedItemsCount, value);
                // The derived flags have no setters of their own, so they are notified here: a
                // count of 2 shows the middle shadow, and 3 or more shows both.
                OnPropertyChanged(nameof(MiddleShadowIsVisible));
                OnPropertyChanged(nameof(LastShadowIsVisible));
            }
        }

        bool _isCollapsedItem;
        public bool IsCollapsedItem
        {
            get => _isCollapsedItem;
            set => SetField(ref _isCollapsedItem, value);
        }
    }
}
