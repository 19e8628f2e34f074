/*
 * Runs the notifications tab: it loads notifications from the notifications service, sorts them
 * into Today, This Week, This Month and Earlier groups for a grouped list, and keeps an
 * empty-state flag in step with the list. InitializeAsync subscribes to app resume, refreshes the
 * list, marks notifications as seen and, for guest users, builds a limitation popup that
 * OnAppearing shows again. Each notification item gets callbacks to remove itself from its group
 * and restore itself. It also gets a tag view model whose product page can delete the tag. That
 * deletion goes through an undoable toast and only reaches the tag service if the toast finishes
 * without being canceled.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dralevik.Mobile.Collections;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.Interfaces.Handlers;
using Dralevik.Mobile.Interfaces.Managers;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Managers;
using Dralevik.Mobile.Models;
using Dralevik.Mobile.Models.ResponseModel.Notifications;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.Services.ConfigurationFeatures;
using Dralevik.Mobile.ViewModels.Base;
using Dralevik.Mobile.ViewModels.Items;
using Dralevik.Mobile.ViewModels.Limitations;
using Dralevik.Mobile.ViewModels.Popups.Toasts;
using Xamarin.Forms;
using System;
using Dralevik.Mobile.Interfaces.DataServices;
using Dralevik.Mobile.Resources;
using MenuItem = Dralevik.Mobile.Enums.MenuItem;
using DependencyService = Dralevik.Mobile.Services.DependencyService;

namespace Dralevik.Mobile.ViewModels.Tabs
{
    public class NotificationsViewModel : BaseNotificationsViewModel
    {
        private bool _hasItems;
        private bool _noItemsLabelIsVisible;
        private GuestLimitationViewModel _notificationLimitationPopup;
        private InformationToastViewModel _toast;
                
        /// <summary>
        /// Each of these service properties resolves from the container on every access rather than
        /// caching the instance.
        /// </summary>
        private ILifecycleHandler LifecycleHandler => DependencyService.Container.Resolve<ILifecycleHandler>();

        private IUserProfileManager UserProfileManager => DependencyService.Container.Resolve<IUserProfileManager>();

        private FeaturesConfigurationService FeaturesConfigurationService =>
            DependencyService.Container.Resolve<FeaturesConfigurationService>();
        
        private IDeviceInfoService DeviceInfoService => DependencyService.Container.Resolve<IDeviceInfoService>();
        
        private TagManager TagManager => DependencyService.Container.Resolve<TagManager>();

        private ITagService TagService => DependencyService.Container.Resolve<ITagService>();

        /// <summary>
        /// Set to true in OnAppearing and false in OnDisappearing.
        /// </summary>
        protected bool IsPageAppeared { get; set; }

        /// <summary>
        /// Holds at most four groups, always in Today, This Week, This Month, Earlier order, with
        /// empty groups left out.
        /// </summary>
        private ObservableRangeCollection<Grouping<NotificationViewModel>> _items = new ObservableRangeCollection<Grouping<NotificationViewModel>>();
        public NotificationsViewModel() : base(TabType.Notifications)
        {
            Title = AppResources.MainNotificationsTabTitle;
        }

        public bool NoItemsLabelIsVisible
        {
            get => _noItemsLabelIsVisible;
            private set => SetField(ref _noItemsLabelIsVisible, value);
        }

        /// <summary>
        /// The empty label is hidden while refreshing and shown only when there are no items and no
        /// refresh is running. For example, with HasItems false, setting true hides it and setting
        /// false shows it.
        /// </summary>
        public override bool IsRefreshing
        {
            get => base.IsRefreshing;
            set
            {
                NoItemsLabelIsVisible = !HasItems && !value;
                base.IsRefreshing = value;
            }
        }
               
        public ObservableRangeCollection<Grouping<NotificationViewModel>> Items
        {
            get => _items;
            private set => SetField(ref _items, value);
        }

        /// <summary>
        /// Setting this also drives the empty label directly as its inverse, without looking at
        /// IsRefreshing.
        /// </summary>
        public bool HasItems
        {
            get => _hasItems;
            private set
            {
                NoItemsLabelIsVisible = !value;
                SetField(ref _hasItems, value);
            }
        }

        /// <summary>
        /// The list is refreshed before notifications are marked as seen. The guest popup is kept
        /// in a field so OnAppearing can show it later, and it is shown here only if the page is
        /// already visible.
        /// </summary>
        protected override async Task InitializeAsync()
        {
            LifecycleHandler.SubscribeOnAppResume(this);
            await OnRefreshItemsCommand();

            await MarkNotificationsAsViewedAsync();

            var userProfileModel = await UserProfileManager.GetUserProfileAsync();
            if (userProfileModel.Guest) 
            {
                var guestLimitations = await FeaturesConfigurationService.GetFeatureAsync<GuestLimitationFeatureModel>();
                // The popup is built only when the guest-limitation feature exists and has
                // non-empty button text.
                if(!string.IsNullOrEmpty(guestLimitations?.ButtonText))
                {
                    _notificationLimitationPopup = new GuestLimitationViewModel(guestLimitations.ButtonText, GuestLimitationViewType.Notification);                    
                    if (IsAppeared)
                    {
                        await DialogService.ShowPopup<PopupResult, GuestLimitationViewModel>(_notificationLimitationPopup, true);
                    }
                }
            }
            
            await base.InitializeAsync();
        }

        /// <summary>
        /// While InitializeAsync is still running it marks notifications as seen itself, so this
        /// call is skipped to avoid a second request. The guest popup, if one was built, is shown
        /// again on every appearance.
        /// </summary>
        public override async void OnAppearing()
        {
            IsPageAppeared = true;
            if (!IsInitializing)
            {
                await MarkNotificationsAsViewedAsync();
            }
            
            DevicePushNotificationManager.ClearAppBadgeCount();

            if (_notificationLimitationPopup != null) 
            {
                await DialogService.ShowPopup<PopupResult, GuestLimitationViewModel>(_notificationLimitationPopup, true);
            }
            
            DeviceInfoService.SetStatusBarColor(ResourcesHelper.GetResource<Color>("KarmaGrayBackgroundColor"), true);
        }

        /// <summary>
        /// Closing the guest popup with None keeps it from staying over the next page, and the
        /// status bar color set in OnAppearing is replaced by a platform-specific one.
        /// </summary>
        public override void OnDisappearing()
        {
            base.OnDisappearing();            
            IsPageAppeared = false;
            _notificationLimitationPopup?.CloseCommand?.Execute(PopupResult.None);
            DeviceInfoService.SetStatusBarColor(DeviceExtensions.OnPlatform(() => Color.Transparent, () => Color.White), true);
        }

        /// <summary>
        /// The service is called only when there is an unseen count. The count is reset to zero
        /// only if the service reports success, but the tab badge is updated in every case.
        /// </summary>
        protected async Task MarkNotificationsAsViewedAsync()
        {
            if (NotificationsCount > 0)
            {
                var result = await NotificationsService.MarkNotificationsAsSeen();
                if (result)
                {
                    NotificationsCount = 0;
                }
            }
            
            UpdateTabNotificationsCount();            
        }
        
        /// <summary>
        /// The whole list comes from a single request, so loading more does nothing.
        /// </summary>
        protected override Task OnLoadMoreItemsCommand()
        {
            return Task.CompletedTask;
        }
        /// <summary>
        /// The load is wrapped in IsRefreshing so the empty label stays hidden while the request
        /// runs.
        /// </summary>
        protected override async Task OnRefreshItemsCommand()
        {
            IsRefreshing = true;
            await LoadNotifications();
            IsRefreshing = false;
            UpdateTabNotificationsCount();
        }

        /// <summary>
        /// When the service returns null or an empty list, the existing Items are kept and only
        /// HasItems is recomputed from them.
        /// </summary>
        private async Task LoadNotifications()
        {
            var notifications = await NotificationsService.GetNotificationsSortByDateAsync(true);
            if (notifications != null && notifications.Any())
            {
                SetItems(notifications);
            }
            else
            {
                HasItems = Items.Any();
            }
        }

        private void SetItems(List<NotificationModel> notifications)
        {
            Items.Clear();
            AppendItems(notifications);
        }
        
        /// <summary>
        /// The grouping is queued on the main thread because Items is bound to the UI. Since it is
        /// queued, the groups and HasItems may be updated after LoadNotifications has already
        /// returned.
        /// </summary>
        private void AppendItems(List<NotificationModel> notifications)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                // Notifications without a tag are dropped. A null CreatedAt sorts as
                // DateTime.MinValue, so those notifications come last.
                var sortedNotifications = notifications?.Where(o => o.Tag != null).OrderByDescending(c => c.CreatedAt ?? DateTime.MinValue);
                var earlierList = new List<NotificationViewModel>();
                var todayList = new List<NotificationViewModel>();
                var lastWeekList = new List<NotificationViewModel>();
                var lastMonthList = new List<NotificationViewModel>();
                if (sortedNotifications != null && sortedNotifications.Any())
                {
                    var currentDay = DateTime.Now.Date;
                    foreach (var notificationModel in sortedNotifications)
                    {
                        // Buckets are checked in order against date-only values. With today on the
                        // 10th, an item from the 4th goes to This Week (3rd < 4th), and one from
                        // the 3rd falls through to This Month. A null CreatedAt fails every lifted
                        // comparison and lands in Earlier.
                        if (currentDay == notificationModel.CreatedAt?.Date)
                        {
                            todayList.Add(BuildNotificationViewModel(notificationModel, AppResources.Today));
                        }
                        else if (currentDay.AddDays(-7) < notificationModel.CreatedAt?.Date)
                        {
                            lastWeekList.Add(BuildNotificationViewModel(notificationModel, AppResources.ThisWeek));
                        }
                        else if (currentDay.AddDays(-31) < notificationModel.CreatedAt?.Date)
                        {
                            lastMonthList.Add(BuildNotificationViewModel(notificationModel, AppResources.ThisMonth));
                        }
                        else
                        { 
                            earlierList.Add(BuildNotificationViewModel(notificationModel, AppResources.Earlier));
                        }
                    }
                }
                
                // Groups are added in a fixed order and empty ones are skipped. This order is the
                // one RemovedItem.GroupIndex refers to.
                if (todayList.Any())
                {
                    Items.Add(new Grouping<NotificationViewModel>(AppResources.Today, todayList));
                }
                
                if (lastWeekList.Any())
                {
                    Items.Add(new Grouping<NotificationViewModel>(AppResources.ThisWeek, lastWeekList));
                }
                
                if (lastMonthList.Any())
                {
                    Items.Add(new Grouping<NotificationViewModel>(AppResources.ThisMonth, lastMonthList));
                }

                if (earlierList.Any())
                {
                    Items.Add(new Grouping<NotificationViewModel>(AppResources.Earlier, earlierList));
                }
                
                HasItems = Items.Any();
            });
        }

        /// <summary>
        /// Each item gets this view model's remove and restore callbacks so swipe-style removal can
        /// change Items. The lambdas capture the model, so click tracking and tag deletion use its
        /// notification id and tag id.
        /// </summary>
        private NotificationViewModel BuildNotificationViewModel(NotificationModel model, string groupName)
        {
            return new NotificationViewModel(model, groupName)
                   {
                       RemoveItemByIdAndGroupName = RemoveItemByIdAndGroupName,
                       RestoreNotificationItem = RestoreNotificationItem,
                       TagViewModel = new TagViewModel(model.Tag)
                                      {
                                          PageName = PageName, CustomTrackClick = () => TrackNotificationClick(model.Id.ToString(), model.Tag.RetailerName),
                                          OpenProductPage = async (tagViewModel, scrollRequestedItem) =>
                                                            {
                                                                // The product page is given a remove action that
                                                                // deletes this notification's tag through the
                                                                // undoable toast flow.
                                                                await NavigationService.NavigateToAsync(
                                                                    new ProductViewModel(tagViewModel, scrollRequestedItem)
                                                                    {
                                                                        CanGoBack = true,
                                                                        RemoveTagAction = async a => await DeleteTagAsync(model.Tag.Id)
                                                                    });
                                                            }
                                      }
                   };
        }

        /// <summary>
        /// Sends a click event under the "notification" category with the retailer name and the
        /// notification id as a parameter.
        /// </summary>
        private void TrackNotificationClick(string id, string retailerName)
        {
            var dictionary = new Dictionary<string, string>
                             {
                                 { "notification_id", id }
                             };

            TrackClickEvent("notification", retailerName, dictionary);
        }

        /// <summary>
        /// If the item's group still exists, the item goes back at its old index. Otherwise the
        /// group is recreated at its old group index. For example, removing the only Today item
        /// drops the group at index 0, and restoring it puts a new Today group back at 0.
        /// </summary>
        private void RestoreNotificationItem(RemovedItem<NotificationViewModel> model)
        {
            var groupToInsert = Items.FirstOrDefault(c => c.GroupName == model.GroupName);
            if (groupToInsert != null)
            {
                groupToInsert.Insert(model.ItemIndex, model.Item);
            }
            else
            {
                Items.Insert(model.GroupIndex, new Grouping<NotificationViewModel>(model.GroupName, new List<NotificationViewModel> { model.Item }));
            }

            HasItems = Items.Any();
        }
        
        
        /// <summary>
        /// The group is looked up by name and then dereferenced, so groupName must match a current
        /// group. Both indices are captured before removal so RestoreNotificationItem can put the
        /// item back in the same place. A group emptied by the removal is itself removed from
        /// Items.
        /// </summary>
        public RemovedItem<NotificationViewModel> RemoveItemByIdAndGroupName(int notificationId, string groupName)
        {
            var group = Items.FirstOrDefault(group => group.GroupName == groupName);
            var itemToRemove = group?.FirstOrDefault(item => item.Id == notificationId);
            var groupIndex = Items.IndexOf(group);
            var itemIndex = group.IndexOf(itemToRemove);
            group?.Remove(itemToRemove);
            if (!group.Any())
            {
                Items.Remove(group);
            }

            HasItems = Items.Any();

            return new RemovedItem<NotificationViewModel>
                   {
                       GroupName = group.GroupName,
                       Item = itemToRemove,
                       GroupIndex = groupIndex,
                       ItemIndex = itemIndex
                   };
        }

        /// <summary>
        /// The toast is stored in _toast so UndoRemoving and CompleteRemovingAsync can check and
        /// close it. A later delete replaces the stored toast. Undo and completion are passed as
        /// the toast's two callbacks.
        /// </summary>
        private async Task DeleteTagAsync(int id)
        {
            _toast = new InformationToastViewModel(InformationToastType.Deleted, UndoRemoving, async () => { await CompleteRemovingAsync(id); })
                     {
                         ButtonText = AppResources.Undo,
                         Title = AppResources.ItemDeleted
                     };

            await DialogService.ShowPopup<PopupResult, InformationToastViewModel>(_toast, true, true);
        }

        /// <summary>
        /// Cancel is called before closing so that CompleteRemovingAsync sees IsCanceled and skips
        /// the deletion.
        /// </summary>
        private void UndoRemoving()
        {
            _toast?.Cancel();
            _toast?.CloseCommand?.Execute(PopupResult.Close);
        }

        /// <summary>
        /// When no toast is stored, canceled is treated as false and the deletion goes ahead. On
        /// failure, UndoRemoving closes the pending toast and an error toast is shown instead.
        /// </summary>
        private async Task CompleteRemovingAsync(int id)
        {
            var cancelDeletingWasClicked = _toast?.IsCanceled ?? false;
            if (cancelDeletingWasClicked == false)
            {
                var result = await TagService.DeleteTagAsync(id);
                if (result)
                {
                    // The home and my-items tab view models are told by type that this tag was
                    // deleted, so they can update their own lists. The notifications are then
                    // reloaded here.
                    TagManager.MarkTagAsModified(typeof(HomeTabViewModel), id, MenuItem.Delete);
                    TagManager.MarkTagAsModified(typeof(MyItemsViewModel), id, MenuItem.Delete);
                    await LoadNotifications();
                    UpdateTabNotificationsCount();
                }
                else
                {
                    UndoRemoving();
                    var toast = new InformationToastViewModel(InformationToastType.Error)
                                {
                                    ButtonText = AppResources.Close,
                                    Title = AppResources.GeneralErrorOccurredTitle
                                };
                    await DialogService.ShowPopup<PopupResult, InformationToastViewModel>(toast, true, true);
                }
            }
        }
    }
}
