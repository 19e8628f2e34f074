/*
 * Builds a three-item options menu for a notification. When an enabled item is picked, it records
 * the matching option, logs a click and closes. Items are matched back to options by comparing
 * their display names with resource strings, so the labels used in the constructor and in
 * OnSelectCommand must stay in step.
 */
using System.Collections.Generic;
using System.Windows.Input;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Models.Filter;
using Dralevik.Mobile.Resources;
using Xamarin.Forms;

namespace Dralevik.Mobile.ViewModels.Popups
{
    public class NotificationMorePopupViewModel : BasePopupViewModel<PopupResult>
    {
        private ICommand _selectOption;

        public ICommand SelectOption => _selectOption ?? (_selectOption = new Command<SelectionItemModel>(OnSelectCommand));

        public List<SelectionItemModel> NotificationSettings { get; set; } 

        public NotificationSetting SelectedOption { get; set; }

        public string ImageUrl { get; set; }

        public string RetailerName { get; set; }

        public string Title { get; set; }

        public NotificationMorePopupViewModel(bool isMuted)
        {
            // The first item's label and icon follow isMuted: it offers unmute for a muted item
            // and mute otherwise.
            NotificationSettings = new List<SelectionItemModel>
            {
                new SelectionItemModel(isMuted ? AppResources.UnMuteAllNotificationsForItem : AppResources.MuteAllNotificationsForItem, null, isMuted ? "unmute_notification" : "mute_notification", false),
                new SelectionItemModel(AppResources.ViewNotificationSettings, null, "gear", false),
                new SelectionItemModel(AppResources.DeleteNotification, null, "delete_red", true),
            };
        }

        private void OnSelectCommand(SelectionItemModel menuItem)
        {
            if (menuItem.IsEnabled)
            {
                // Example: with isMuted true, the first item is named
                // UnMuteAllNotificationsForItem and maps to UnMute. Any name not matched here,
                // such as the delete item's, falls through to Delete.
                if (menuItem.Name == AppResources.MuteAllNotificationsForItem)
                {
                    SelectedOption = NotificationSetting.Mute;
                }
                else if (menuItem.Name == AppResources.UnMuteAllNotificationsForItem)
                {
                    SelectedOption = NotificationSetting.UnMute;
                }
                else if (menuItem.Name == AppResources.ViewNotificationSettings)
                {
                    SelectedOption = NotificationSetting.ViewNotificationSettings;
                }
                else
                {
                    SelectedOption = NotificationSetting.Delete;
                }

                var analyticsParams = new Dictionary<string, string>
                {
                    {
                        "text", SelectedOption.GetDescription()
                    }
                };

                // SelectedOption is set before the close, so a close handler can read which option
                // was picked. AutoClose is the result it receives.
                TrackClickEvent("option", analyticsParams);

                CloseAction?.Invoke(PopupResult.AutoClose);
            }
        }
    }
}
