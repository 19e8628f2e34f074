/*
 * Shows notifications in a grouped list on a ScrollableTab, whose binding context is expected to
 * be an OldNotificationsViewModel. Any scroll of the list sets CanScrollContentToTop, and
 * ScrollContentToTop animates back to the first item of the first group.
 */
using System.Linq;
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.ViewModels.Tabs;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Tabs
{
    [ScreenName("notifications")]
    public partial class OldNotificationsTab : ScrollableTab
    {
        private OldNotificationsViewModel ViewModel
        {
            get
            {
                return BindingContext as OldNotificationsViewModel;
            }
        }
        public OldNotificationsTab()
        {
            InitializeComponent();
            // An empty 60-unit BoxView footer leaves blank space below the last notification.
            NotificationsList.Footer = new BoxView()
            {
                HeightRequest = 60d,
            };
            // Must follow InitializeComponent, which creates NotificationsList from the XAML.
            NotificationsList.Scrolled += OnNotificationsListScrolled;
        }

        public override void OnAppearing()
        {
            base.OnAppearing();

            DeviceExtensions.OnPlatform(null, () => {
                ForceLayout();
            });
        }

        protected override void ScrollContentToTop()
        {
            // A missing view model, no groups or an empty first group leaves the position
            // unchanged.
            var firstGroup = ViewModel?.Items?.FirstOrDefault();
            var firstItem = firstGroup?.FirstOrDefault();
            if (firstItem != null)
            {
                NotificationsList.ScrollTo(firstItem, ScrollToPosition.Start, true);
            }
        }

        void OnNotificationsListScrolled(object sender, ScrolledEventArgs e)
        {
            // Every scroll in either direction sets this, and this class never clears it.
            CanScrollContentToTop = true;
        }
    }
}
