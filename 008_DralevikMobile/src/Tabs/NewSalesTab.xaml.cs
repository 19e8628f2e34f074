/*
 * Lists current sales with a transparent footer so the last row clears the bottom area, and
 * scrolls back to the first item on request.
 */
using System.Linq;
using Dralevik.Mobile.Attributes;
using Xamarin.Forms;

namespace Dralevik.Mobile.Tabs
{
    /// <summary>
    /// All current sales ("steals and deals"), pushed from the home tab.
    /// </summary>
    [ScreenName("new_sales")]
    public partial class NewSalesTab : ScrollableTab
    {
        public NewSalesTab()
        {
            InitializeComponent();

            NewSalesCollection.Footer = new BoxView
            {
                HeightRequest = BottomSpacing,
                BackgroundColor = Color.Transparent
            };

            // Any scroll sets the flag again; nothing here clears it.
            NewSalesCollection.Scrolled += (sender, args) => CanScrollContentToTop = true;
        }

        protected override void ScrollContentToTop()
        {
            // Skipped when the list is null or empty, since ScrollTo needs an item.
            if (NewSalesCollection.ItemsSource?.Cast<object>().Any() == true)
            {
                NewSalesCollection.ScrollTo(0, position: ScrollToPosition.Start);
            }
        }
    }
}
