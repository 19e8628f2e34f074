using Xamarin.Forms;
using Dralevik.Mobile.ViewModels;

namespace Dralevik.Mobile.Controls
{
    /// <summary>
    /// Row template whose switch properties bind by name to NotificationPreferencesViewModel members, so
    /// renaming those members must keep these bindings in step.
    /// </summary>
    public class NotificationDataTemplate : LabeledSwitch
    {
        public NotificationDataTemplate()
        {
            SetBinding(TextProperty, nameof(NotificationPreferencesViewModel.NotificationName));
            SetBinding(IsToggledProperty, nameof(NotificationPreferencesViewModel.IsOn));
            SetBinding(IsAvailableProperty, nameof(NotificationPreferencesViewModel.IsEnabled));
            // Toggling runs the item's StateChangedCommand.
            SetBinding(SwitchToggledCommandProperty, nameof(NotificationPreferencesViewModel.StateChangedCommand));
        }
    }
}
