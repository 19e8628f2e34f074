/*
 * Shows a billing-address page whose save button, after hiding the keyboard on Android, waits 120
 * ms and then scrolls to the first entry container that reports itself invalid. The search walks
 * the scroll view's logical tree. At each level it checks every direct child before descending
 * into any of them, then descends into them in order.
 */
using Dralevik.Mobile.Controls;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Services;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Pages.TormeTor
{
    [Dralevik.Mobile.Attributes.ScreenName("credit_card_billing_address")]
    public partial class AddPaymentDetailsPage : BaseContentPage
    {
        public override bool TrackKeyboardState => true;

        #nullable disable
        public AddPaymentDetailsPage() : base(RuntimeContext.Application, SaveAreaType.AllSides)
        {
            InitializeComponent();
            SaveButton.Tapped += async (sender, args) => 
            {
                if(Device.RuntimePlatform == Device.Android)
                    Services.DependencyService.Container.Resolve<IKeyboardHelper>().HideKeyboard();

                await ScrollToFirstInvalidEntryIfNeededAsync();
            };
        }

        public async Task ScrollToFirstInvalidEntryIfNeededAsync()
        {
            await Task.Delay(120);
            KarmaEntryContainer firstInvalidEntry = GetFirstInvalidEntry(MainScroll.LogicalChildren.OfType<VisualElement>());
            if (firstInvalidEntry is not null)
            {
                var (x, y) = firstInvalidEntry.GetAbsoluteCoordinates(MainScroll);

                var gridHeight = MainScroll.ContentSize.Height - MainScroll.Height;
                // The offset is clamped to the largest reachable scroll position. With content
                // height 1000 and viewport 600 the limit is 400, so an entry at 500 scrolls to
                // 400, while one at 200 scrolls to 190, leaving a 10-unit margin.
                y = gridHeight < y ? gridHeight : y - 10;

                // The scroll is started on the main thread but not awaited.
                DeviceExtensions.InvokeOnMainThreadIfRequired(() => MainScroll.ScrollToAsync(0, y, true));
            }
        }

        private KarmaEntryContainer GetFirstInvalidEntry(IEnumerable<VisualElement> childrens)
        {
            // An empty level yields null, which ends recursion at leaf elements.
            if (!childrens.Any())
                return default;

            foreach (var children in childrens)
            {
                if(children is KarmaEntryContainer entry && !entry.IsValid)
                    return entry;
            }

            foreach (var children in childrens)
            {
                var result = GetFirstInvalidEntry(children.LogicalChildren.OfType<VisualElement>());
                if(result is not null)
                    return result;
            }

            return default;
        }
    }
}
