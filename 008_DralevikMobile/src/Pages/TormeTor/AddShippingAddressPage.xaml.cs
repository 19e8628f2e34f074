/*
 * Xamarin.Forms page with its layout in compiled XAML; it passes RuntimeContext.Application and
 * SaveAreaType.AllSides to BaseContentPage and returns true for TrackKeyboardState.
 */
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Enums;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Pages.TormeTor
{
    [ScreenName("add_shipping_address")]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddShippingAddressPage : BaseContentPage
    {
        public override bool TrackKeyboardState => true;

        public AddShippingAddressPage()
            : base(RuntimeContext.Application, SaveAreaType.AllSides)
        {
            // Builds the XAML-declared controls, which stay null until this call runs.
            InitializeComponent();
        }
    }
}
