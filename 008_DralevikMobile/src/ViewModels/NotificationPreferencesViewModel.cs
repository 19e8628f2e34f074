/*
 * Holds one toggle row of the notification settings: a label, an on/off state and an enabled
 * state. When its command fires, it reports a click under its section name and passes the parent's
 * freshly collected options to the parent's change callback. The two subclasses differ only in
 * their section name, which matches the tab arguments that NotificationsSettingsViewModel compares
 * against.
 */
using System.Windows.Input;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.ViewModels.Base;
using Xamarin.Forms;

namespace Dralevik.Mobile.ViewModels
{
    public class EmailNotificationPreferencesViewModel : NotificationPreferencesViewModel
    {
        public override string SectionName => "email_push";
    }

    public class MobileNotificationPreferencesViewModel : NotificationPreferencesViewModel
    {
        public override string SectionName => "mobile_push";
    }

    public abstract class NotificationPreferencesViewModel : ExtendedBindableObject
    {
        private string _notificationName;
        private bool _isOn;
        private ICommand _stateChangedCommand;
        private bool _isEnabled = true;

        /// <summary>
        /// Only items in the parent's visible lists get this set. While it is null, the command has
        /// no effect.
        /// </summary>
        public NotificationsSettingsViewModel ParentViewModel { get; set; }
        public ICommand StateChangedCommand => _stateChangedCommand ?? (_stateChangedCommand = new Command<bool>(OnStateChangedCommand));

        public abstract string SectionName { get; }

        public string NotificationName
        {
            get => _notificationName;
            set => SetField(ref _notificationName, value);
        }

        public bool IsOn
        {
            get => _isOn;
            set => SetField(ref _isOn, value);
        }

        public bool IsEnabled
        {
            get => _isEnabled;
            set => SetField(ref _isEnabled, value);
        }

        /// <summary>
        /// GetUpdatedOptions reads IsOn from the visible items, so the callback receives whatever
        /// IsOn holds when the command runs. The isEnabled argument is not read.
        /// </summary>
        private void OnStateChangedCommand(bool isEnabled)
        {
            if (ParentViewModel != null)
            {
                // Copies the parent's page name onto this item before the parent records the
                // click, using the name passed through ToLowerUnderscoreCase and this item's
                // section name.
                PageName = ParentViewModel.PageName;
                ParentViewModel.TrackClickEvent(NotificationName.ToLowerUnderscoreCase(), SectionName);
                ParentViewModel.NotificationsSettingsChangedAction?.Invoke(ParentViewModel.GetUpdatedOptions());
            }
        }
    }
}
