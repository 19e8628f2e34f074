using Xamarin.Forms;

namespace Dralevik.Mobile.Controls
{
    /// <summary>
    /// Row template whose switch properties bind by name to NotificationDataItem members, so
    /// renaming those members must keep these bindings in step.
    /// </summary>
    public class NotificationDataTemplate : LabeledSwitch
    {
        public NotificationDataTemplate()
        {
            SetBinding(TextProperty, nameof(NotificationDataItem.NotificationName));
            SetBinding(IsToggledProperty, nameof(NotificationDataItem.IsOn));
            SetBinding(IsAvailableProperty, nameof(NotificationDataItem.IsEnabled));
            // Toggling runs the item's StateChangedCommand.
            SetBinding(SwitchToggledCommandProperty, nameof(NotificationDataItem.StateChangedCommand));
        }
    }
}
