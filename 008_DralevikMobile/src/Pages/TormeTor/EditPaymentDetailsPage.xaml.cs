using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Enums;

namespace Dralevik.Mobile.Pages.TormeTor
{
    /// <summary>
    /// Edits the billing address of a saved card; the card itself is shown by its last digits.
    /// </summary>
    [ScreenName("edit_card_billing_address")]
    public partial class EditPaymentDetailsPage : BaseContentPage
    {
        public override bool TrackKeyboardState => true;

        public EditPaymentDetailsPage() : base(RuntimeContext.Application, SaveAreaType.AllSides)
        {
            InitializeComponent();
        }
    }
}
