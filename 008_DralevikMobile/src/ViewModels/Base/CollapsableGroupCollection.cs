/*
 * Holds one list group that can fold down to its first item. The full item set lives in
 * DefaultCollectionState, while the collection itself starts with only the first item. Changing
 * IsCollapsed does not edit the items: it passes the group id, full set and new state to the
 * owner's callback, which updates the list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using Dralevik.Mobile.ViewModels.Items;

namespace Dralevik.Mobile.ViewModels.Base
{
    public class CollapsableGroupCollection<T> : ObservableCollection<T> where T : BaseNotificationViewModel
    {
        private ICommand _collapseGroupCommand;

        private bool _isCollapsed;
        private bool _isCollapsable;
        
        public Action<int, IList<T>, bool> EventForUpdateItems;

        public ICommand CollapseGroupCommand =>
            _collapseGroupCommand ?? (_collapseGroupCommand = new AsyncCommand<bool>(OnCollapseHandler));

        public int GroupId { get; }

        public string GroupName { get; private set; }

        public ObservableCollection<T> DefaultCollectionState { get; }

        public bool IsCollapsable
        {
            get => _isCollapsable;
            set
            {
                _isCollapsable = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(IsCollapsable)));
            }
        }

        public bool IsCollapsed
        {
            get => _isCollapsed;
            set
            {
                _isCollapsed = value;
                EventForUpdateItems?.Invoke(GroupId, DefaultCollectionState, value);

                OnPropertyChanged(new PropertyChangedEventArgs(nameof(IsCollapsed)));
            }
        }

        public CollapsableGroupCollection(string name, int groupId, IEnumerable<T> groupedItem,
            Action<int, IList<T>, bool> raiseUpdate)
        {
            DefaultCollectionState = new ObservableCollection<T>(groupedItem);
            GroupName = name;
            GroupId = groupId;
            EventForUpdateItems = raiseUpdate;
            // Groups of two or more can collapse. For example, three items give IsCollapsable
            // true, one visible item, and a first item marked collapsed with CollapsedItemsCount
            // 3; a single item stays expanded.
            IsCollapsable = DefaultCollectionState.Count >= 2;

            // First throws on an empty sequence, so every group needs at least one item.
            var firstItem = groupedItem.First();
            Items.Add(firstItem);

            if (IsCollapsable)
            {
                // Set on the field rather than the property, so building the group does not fire
                // the update callback.
                _isCollapsed = true;

                if (firstItem is BaseNotificationViewModel xItem)
                {
                    xItem.IsCollapsedItem = true;
                    xItem.CollapsedItemsCount = DefaultCollectionState.Count;
                }

                OnPropertyChanged(new PropertyChangedEventArgs(nameof(_isCollapsed)));
            }
        }

        private Task OnCollapseHandler(bool newState)
        {
            // Skips the setter when the state is unchanged, avoiding a repeated callback.
            if (newState != IsCollapsed)
            {
                IsCollapsed = newState;
            }

            return Task.CompletedTask;
        }
    }
}
