/*
 * Shows notifications in a grouped list: a footer spacer keeps the last cell reachable, and a
 * scroll-to-top request scrolls to the first item of the first group.
 */
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.ViewModels.Tabs;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Tabs
{
    [ScreenName("notifications")]
    public partial class NotificationsTab : ScrollableTab
    {
        /// <summary>
        /// Null when the binding context is not a NotificationsViewModel, so callers must
        /// null-check it.
        /// </summary>
        NotificationsViewModel ViewModel => BindingContext as NotificationsViewModel;

        public NotificationsTab()
        {
            InitializeComponent();

            // Fixes overlapping done button on the last cell 
            NotificationsList.Footer = new BoxView { HeightRequest = 60 };
        }

        public override void OnAppearing()
        {
            base.OnAppearing();

            DeviceExtensions.OnPlatform(null, () =>
            {
                // Display notification groups API won't work wihtout this
                ForceLayout();
            });            
        }

        protected override void ScrollContentToTop()
        {
            // If the view model, items or first group is missing or empty, item stays null and no
            // scroll happens.
            var item = ViewModel?.Items?.FirstOrDefault()?.FirstOrDefault();

            if (item != null)
                NotificationsList.ScrollTo(item, ScrollToPosition.Start, true);
        }

        void OnNotificationsListScrolled(object sender, ScrolledEventArgs e)
        {
            // Any scroll event turns on scroll-to-top.
            CanScrollContentToTop = true;
        }
    }
}
