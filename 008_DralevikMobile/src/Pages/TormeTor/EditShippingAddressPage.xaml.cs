/*
 * Page that overrides TrackKeyboardState to return true and passes the application context and
 * SaveAreaType.AllSides to its base constructor.
 */
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Enums;

namespace Dralevik.Mobile.Pages.TormeTor
{
    [ScreenName("edit_shipping_address")]
    public partial class EditShippingAddressPage : BaseContentPage
    {
        public override bool TrackKeyboardState { get => true; }

        public EditShippingAddressPage() : base(RuntimeContext.Application, SaveAreaType.AllSides)
        {
            // Builds the elements declared in the page's XAML, which are unavailable until this
            // call runs.
            InitializeComponent();
        }
    }
}
