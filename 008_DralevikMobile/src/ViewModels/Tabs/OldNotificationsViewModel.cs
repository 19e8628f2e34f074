/*
 * Backs a notifications tab that shows notifications grouped per retailer in collapsible groups,
 * with pull-to-refresh, paged loading, marking notifications as seen and clearing them all.
 * Refresh reloads page 1 and replaces the groups, while load-more fetches the next page and
 * appends to them; both go through AppendItems, which builds the groups on the main thread and
 * then updates HasItems. HasItems and IsRefreshing together drive NoItemsLabelIsVisible and
 * IsAvailableClearAll. Each group calls RaiseUpdateCollection when it is collapsed or expanded,
 * and each item calls RemoveItemByIdAndGroupId to remove itself. Guest users get a limitation
 * popup that is built during initialization and shown each time the page appears.
 */
using Dralevik.Mobile.Collections;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Interfaces.Handlers;
using Dralevik.Mobile.Interfaces.Managers;
using Dralevik.Mobile.Models.ResponseModel.Notifications;
using Dralevik.Mobile.Models.ResponseModels.Authorization;
using Dralevik.Mobile.Models.ResponseModels.Tags;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.Services.ConfigurationFeatures;
using Dralevik.Mobile.ViewModels.Base;
using Dralevik.Mobile.ViewModels.Limitations;
using Dralevik.Mobile.ViewModels.Items;
using Dralevik.Mobile.ViewModels.Popups;
using Dralevik.Mobile.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using DependencyService = Dralevik.Mobile.Services.DependencyService;

namespace Dralevik.Mobile.ViewModels.Tabs
{
    [Obsolete]
    public class OldNotificationsViewModel : BaseNotificationsViewModel
    {
        private bool _isCollapsedItem;
        /// <summary>
        /// Starts true so the first load-more asks the service; it turns false once a page comes
        /// back empty and only a refresh sets it true again.
        /// </summary>
        private bool _hasMoreItems = true;
        /// <summary>
        /// Passed to GetNotificationsAsync, together with the page index and the fixed value 20, by
        /// both refresh and load-more.
        /// </summary>
        private const int ITEMS_PER_RETAILER = 10;
        private ICommand _removeAllNotificationsCommand;
        /// <summary>
        /// Index of the last page that returned data; it starts at 0, so a load-more before any
        /// refresh requests page 1.
        /// </summary>
        private int _currentPageIndex;
        private bool _hasItems;
        private bool _noItemsLabelIsVisible;
        /// <summary>
        /// Set only for guests whose feature configuration has a button text; OnAppearing shows it
        /// and OnDisappearing closes it, and it is kept, so it shows again on every appearance.
        /// </summary>
        private GuestLimitationViewModel _notificationLimitationPopup;
        protected bool IsPageAppeared { get; set; }

        public ICommand RemoveAllNotificationsCommand => _removeAllNotificationsCommand ?? (_removeAllNotificationsCommand = new AsyncCommand(OnRemoveAllNotificationsCommand));

        private ILifecycleHandler LifecycleHandler => DependencyService.Container.Resolve<ILifecycleHandler>();

        private ObservableRangeCollection<CollapsableGroupCollection<OldNotificationViewModel>> _items =
            new ObservableRangeCollection<CollapsableGroupCollection<OldNotificationViewModel>>();

        public OldNotificationsViewModel() : base(TabType.Notifications)
        {
            Title = AppResources.MainNotificationsTabTitle;
        }

        private FeaturesConfigurationService FeaturesConfigurationService => DependencyService.Container.Resolve<FeaturesConfigurationService>();

        private IUserProfileManager UserProfileManager => DependencyService.Container.Resolve<IUserProfileManager>();

        public bool IsCollapsedItem
        {
            get => _isCollapsedItem;
            set => SetField(ref _isCollapsedItem, value);
        }

        public bool NoItemsLabelIsVisible
        {
            get => _noItemsLabelIsVisible;
            private set => SetField(ref _noItemsLabelIsVisible, value);
        }

        public override bool IsRefreshing
        {
            get => base.IsRefreshing;
            set
            {
                // Uses the incoming value, so the empty label stays hidden while a refresh runs
                // and appears only when it ends with no items.
                NoItemsLabelIsVisible = !HasItems && !value;
                base.IsRefreshing = value;
                // IsAvailableClearAll depends on IsRefreshing, so bindings must be told it may
                // have changed.
                OnPropertyChanged(nameof(IsAvailableClearAll));
            }
        }

        public ObservableRangeCollection<CollapsableGroupCollection<OldNotificationViewModel>> Items
        {
            get => _items;
            private set => SetField(ref _items, value);
        }

        public bool HasItems
        {
            get => _hasItems;
            private set
            {
                // Unlike the IsRefreshing setter, this ignores the refresh state and shows the
                // label whenever the list is empty.
                NoItemsLabelIsVisible = !value;
                SetField(ref _hasItems, value);
                OnPropertyChanged(nameof(IsAvailableClearAll));
            }
        }

        /// <summary>
        /// For example, with groups shown during a refresh this is false, so clear-all cannot run
        /// against a list that is being replaced.
        /// </summary>
        public bool IsAvailableClearAll => HasItems && !IsRefreshing;

        protected override async Task InitializeAsync()
        {
            LifecycleHandler.SubscribeOnAppResume(this);
            // Items are loaded first, then notifications are marked as seen, and only then is the
            // user profile read.
            await OnRefreshItemsCommand();
            await MarkNotificationsAsViewedAsync();

            var userProfileModel = await UserProfileManager.GetUserProfileAsync();

            if (userProfileModel.Guest)
            {
                var notificationLimitationModel = await FeaturesConfigurationService.GetFeatureAsync<GuestLimitationFeatureModel>();
                if (!string.IsNullOrEmpty(notificationLimitationModel?.ButtonText))
                {
                    _notificationLimitationPopup = new GuestLimitationViewModel(notificationLimitationModel.ButtonText, GuestLimitationViewType.Notification);

                    // The popup is shown right away only if the page is already on screen;
                    // otherwise OnAppearing shows it later.
                    if (IsAppeared)
                    {
                        await DialogService.ShowPopup<PopupResult, GuestLimitationViewModel>(
                            _notificationLimitationPopup);
                    }
                }
            }

            await base.InitializeAsync();
        }

        public override async void OnAppearing()
        {
            IsPageAppeared = true;
            // While initializing, InitializeAsync marks notifications as seen itself, so the call
            // is skipped here to avoid a second request.
            if (!IsInitializing)
            {
                await MarkNotificationsAsViewedAsync();
            }

            DevicePushNotificationManager.ClearAppBadgeCount();

            if (_notificationLimitationPopup != null)
            {
                await DialogService.ShowPopup<PopupResult, GuestLimitationViewModel>(
                    _notificationLimitationPopup);
            }
        }

        public override void OnDisappearing()
        {
            base.OnDisappearing();
            IsPageAppeared = false;
            // Closes an open limitation popup with no result when the page leaves the screen.
            _notificationLimitationPopup?.CloseCommand?.Execute(PopupResult.None);
        }

        protected async Task MarkNotificationsAsViewedAsync()
        {
            // The service is called only when there are unseen notifications, and the count is
            // zeroed only if it reports success; the tab count is updated either way.
            if (NotificationsCount > 0)
            {
                var isMarkedSuccessfully = await NotificationsService.MarkNotificationsAsSeen();
                if (isMarkedSuccessfully)
                {
                    NotificationsCount = 0;
                }
            }

            UpdateTabNotificationsCount();
        }

        protected async Task RemoveAllNotifications()
        {
            // The wait view covers the whole delete request and is closed after both the success
            // and the failure branch.
            DialogService.ShowPleaseWaitView();
            var isDeletedSuccessfully = await NotificationsService.RemoveAllNotificationsAsync();
            if (isDeletedSuccessfully)
            {
                // On success the groups are cleared, and IsRefreshing is set before HasItems so
                // the empty label ends up visible.
                Items.Clear();
                IsRefreshing = false;
                HasItems = false;
            }
            else
            {
                // On failure the list is left unchanged and only an alert is shown.
                await DialogService.ShowPopup<PopupResult, NewAlertPopupViewModel>(
                    new NewAlertPopupViewModel
                    {
                        Message = AppResources.NotificationsDeleteAllUnsuccessfully,
                        IsVisibleCloseButton = true,
                        ButtonText = AppResources.Ok,
                        PageName = "notifications_not_removed"
                    });
            }
            DialogService.ClosePleaseWaitView();
        }

        protected override async Task OnLoadMoreItemsCommand()
        {
            // The next page index is kept only when that page returns data. For example, after a
            // refresh (index 1) load-more asks for page 2; if that is empty, _hasMoreItems turns
            // false, the index stays 1, and later calls do nothing until a refresh.
            var pageIndex = _currentPageIndex + 1;
            if (_hasMoreItems)
            {
                var notifications = await NotificationsService.GetNotificationsAsync(true, ITEMS_PER_RETAILER, pageIndex, 20);
                if (notifications != null && notifications.Any())
                {
                    AppendItems(notifications);
                    _currentPageIndex = pageIndex;
                    _hasMoreItems = true;
                }
                else
                {
                    _hasMoreItems = false;
                }
            }
        }

        private async Task OnRemoveAllNotificationsCommand()
        {
            // The click is tracked before the confirmation, so cancelled attempts are tracked too.
            TrackClickEvent("clear_all");
            var removeAllNotificationsResult = await DialogService.ShowPopup<PopupResult, RemovePopupViewModel>(
                new RemovePopupViewModel
                {
                    Message = AppResources.NotificationsDeleteAllText,
                    OkButtonText = AppResources.Yes,
                    CancelButtonText = AppResources.No,
                    IsVisibleCloseButton = true,
                    PageName = "remove_notifications"
                });

            // Only an Ok result deletes; any other popup result leaves the notifications alone.
            if (removeAllNotificationsResult == PopupResult.Ok)
            {
                await RemoveAllNotifications();
            }
        }

        protected override async Task OnRefreshItemsCommand()
        {
            // Saved so paging can be restored if the refresh returns nothing.
            var previousPageIndex = _currentPageIndex;
            var previousHasMoreItems = _hasMoreItems;
            // Marking the refresh as running hides the empty label and disables clear-all until
            // the request finishes.
            IsRefreshing = true;
            _currentPageIndex = 1;
            _hasMoreItems = true;

            var items = await NotificationsService.GetNotificationsAsync(true, ITEMS_PER_RETAILER, _currentPageIndex, 20);
            if (items != null && items.Any())
            {
                SetItems(items);
            }
            else
            {
                // On an empty or failed response the current list is kept with its paging, and
                // HasItems reflects whatever is still shown.
                _currentPageIndex = previousPageIndex;
                _hasMoreItems = previousHasMoreItems;
                HasItems = Items.Any();
            }

            IsRefreshing = false;

            UpdateTabNotificationsCount();
        }

        private void SetItems(List<RetailerNotificationResponseModel> notifications)
        {
            // The old groups are cleared on the calling thread right away, while the new ones are
            // added later by the callback that AppendItems posts to the main thread.
            Items.Clear();
            AppendItems(notifications);
        }

        private void AppendItems(List<RetailerNotificationResponseModel> notifications)
        {
            // BeginInvokeOnMainThread queues the work and returns at once, so callers continue
            // before the groups exist; HasItems is set inside the callback, after they are added.
            Device.BeginInvokeOnMainThread(() =>
            {
                foreach (var item in notifications)
                {
                    // Only notifications with a coupon or a tag are kept; a retailer with none of
                    // them, or with a null list, gets no group.
                    var notificationsViewModel = item.Notifications?
                        .Where(o => o.Coupon != null || o.Tag != null)
                        .Select(notification => BuildNotificationViewModel(notification, item.Id, item.Name, item.Stake));

                    if (notificationsViewModel != null && notificationsViewModel.Any())
                    {
                        // OrderBy is stable, so tag items (key 0) come before coupon items (key 1)
                        // and each kind keeps the service's order.
                        var items = notificationsViewModel
                            .OrderBy(c => c.IsCoupon ? 1 : 0)
                            .ToList();

                        var group = new CollapsableGroupCollection<OldNotificationViewModel>(item.Name, item.Id, items, RaiseUpdateCollection);

                        Items.Add(group);
                    }
                }

                HasItems = Items.Any();
            });
        }

        private void RaiseUpdateCollection(int groupId, IList<OldNotificationViewModel> items, bool isCollapsed)
        {
            var groupIndex = Items.IndexOf(Items.First(c => c.GroupId == groupId));
            // The first visible item serves as the collapsed placeholder, and its count is the
            // size of the group's full item list; a group of 5 shows a placeholder with count 5.
            var collapsedItem = Items[groupIndex].First();
            var metaData = new Dictionary<string, string> { { "retailer_id", groupId.ToString() } };
            TrackClickEvent(isCollapsed ? "show_less" : "show_more", Items[groupIndex].GroupName, metaData);

            collapsedItem.IsCollapsedItem = isCollapsed;
            collapsedItem.CollapsedItemsCount = Items[groupIndex].DefaultCollectionState.Count;

            DeviceExtensions.InvokeOnMainThreadIfRequired(() =>
            {
                if (isCollapsed)
                {
                    // Collapsing trims items from the end until only one remains, then puts the
                    // placeholder in that single slot.
                    while (Items[groupIndex].Count > 1)
                    {
                        Items[groupIndex].RemoveAt(Items[groupIndex].Count - 1);
                    }
                    if (Items[groupIndex].Count == 1)
                    {
                        Items[groupIndex][0] = collapsedItem;
                    }
                }
                else
                {
                    // Expanding drops the placeholder at index 0 and appends every item passed in
                    // by the group; a collapsed group of 1 visible item with 5 passed in then
                    // shows 5.
                    Items[groupIndex].RemoveAt(0);
                    foreach (var item in items)
                    {
                        Items[groupIndex].Add(item);
                    }
                }
            });
        }

        private OldNotificationViewModel BuildNotificationViewModel(NotificationModel model, int retailerId, string retailerName, double? retailerStake)
        {
            // A notification that has both a tag and a coupon is built as a tag notification; only
            // the coupon form receives the retailer stake.
            if (model.Tag != null)
            {
                return new OldNotificationViewModel(model.Tag, model, retailerId, retailerName, RemoveItemByIdAndGroupId);
            }
            return new OldNotificationViewModel(model.Coupon, model, retailerId, retailerName, retailerStake, RemoveItemByIdAndGroupId);
        }

        public void RemoveItemByIdAndGroupId(int retailerId, int notificationGuid)
        {
            var group = Items.FirstOrDefault(g => g.GroupId == retailerId);
            // The item is looked up among the group's visible items, but it is removed from both
            // the visible list and DefaultCollectionState, which holds the group's full item list.
            var item = group.First(i => i.Id == notificationGuid);

            group.Remove(item);
            group.DefaultCollectionState.Remove(item);

            // A group is dropped once its full item list is empty.
            if (!group.DefaultCollectionState.Any())
            {
                Items.Remove(group);
            }
            else if (group.IsCollapsed)
            {
                // For a collapsed group, the first remaining item becomes the placeholder with the
                // new total. For example, when one of 3 items is removed, the placeholder shows 2
                // and stays collapsed; with only 1 left, the group stops being collapsible and the
                // item is shown as a normal item.
                var collapsedItem = group.DefaultCollectionState.First();
                collapsedItem.CollapsedItemsCount = group.DefaultCollectionState.Count;

                if (group.DefaultCollectionState.Count < 2)
                {
                    group.IsCollapsable = false;
                    collapsedItem.IsCollapsedItem = false;
                }
                else
                {
                    collapsedItem.IsCollapsedItem = true;
                }

                group.Add(collapsedItem);
            }
            else
            {
                // For an expanded group, collapsing stays possible only while more than one item
                // remains; removing one of 2 turns it off.
                group.IsCollapsable = group.DefaultCollectionState.Count > 1;
            }

            // Recomputed after every removal, so removing the last group shows the empty label.
            HasItems = Items.Any();
        }
    }
}
