/*
 * Offers three reminder choices, clear, remind in 30 minutes and remind in 2 hours, and turns a
 * tap on one into an OldNotificationSetting. SelectedOption is set only when an enabled item is
 * tapped, right before the popup closes with Ok, so closing any other way leaves it at its
 * default. Each accepted tap also tracks an "option" event carrying the description of the chosen
 * setting.
 */
using System.Collections.Generic;
using System.Windows.Input;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.Models;
using Dralevik.Mobile.Models.Filter;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Services;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Dralevik.Mobile.ViewModels.Popups
{
    public class RemindMeNotificationsPopupViewModel : BasePopupViewModel<PopupResult>
    {
        public List<SelectionItemModel> NotificationSettings { get; set; }
        public OldNotificationSetting SelectedOption { get; set; }
        public string ImageUrl { get; set; }
        public string RetailerName { get; set; }
        public string Title { get; set; }

        #region Command declarations

        ICommand _selectOption;
        public ICommand SelectOption => _selectOption ?? (_selectOption = new Command<SelectionItemModel>(OnSelectCommand));
        #endregion

        public RemindMeNotificationsPopupViewModel(bool isDisabled)
        {
            // The clear entry is built with null and false, while both remind entries get
            // isDisabled, so that flag affects only the remind entries.
            NotificationSettings = new List<SelectionItemModel>
            {
                new SelectionItemModel(AppResources.ClearNotification, null, ResourcesHelper.GetResource<string>("DynamicClearNotificationImageName"), false),
                new SelectionItemModel(AppResources.RemindIn30minutes, isDisabled, iconPath: ResourcesHelper.GetResource<string>("DynamicAlarmImageName")),
                new SelectionItemModel(AppResources.RemindIn2Hours, isDisabled, iconPath: ResourcesHelper.GetResource<string>("DynamicAlarmImageName"))
            };
        }

        void OnSelectCommand(SelectionItemModel menuItem)
        {
            // Taps on disabled items are ignored: nothing is selected, tracked or closed.
            if (menuItem.IsEnabled)
            {
                // Items are matched by displayed name against the same resource strings; any
                // enabled item that is neither of the first two maps to RemindAfter2Hours.
                if (menuItem.Name == AppResources.ClearNotification)
                {
                    SelectedOption = OldNotificationSetting.Clear;
                }
                else if (menuItem.Name == AppResources.RemindIn30minutes)
                {
                    SelectedOption = OldNotificationSetting.RemindAfter30Minutes;
                }
                else
                {
                    SelectedOption = OldNotificationSetting.RemindAfter2Hours;
                }

                var eventDictionary = new Dictionary<string, string> { { "text", SelectedOption.GetDescription() } };
                TrackClickEvent("option", eventDictionary);

                // When no CloseAction has been set, the selection is still recorded but nothing
                // closes.
                CloseAction?.Invoke(PopupResult.Ok);
            }
        }

        #region Override methods

        public override void OnAppearing()
        {
        }

        public override void OnDisappearing()
        {
        }

        #endregion
    }
}
