/*
 * Code-behind for a XAML page that turns on keyboard-state tracking and passes its context and
 * area settings to the base page.
 */
using Dralevik.Mobile.Attributes;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Pages.TormeTor
{
    [ScreenName("edit_card")]
    public partial class EditCreditCardPage : BaseContentPage
    {
        public override bool TrackKeyboardState => true;

        public EditCreditCardPage()
            : base(Enums.RuntimeContext.Application
                  , Enums.SaveAreaType.AllSides)
        {
            // Builds the controls declared in XAML, so named elements stay null until this call
            // runs.
            InitializeComponent();
        }
    }
}
