/*
 * Declares a page whose constructor hands RuntimeContext.Application and SaveAreaType.AllSides to
 * its base page.
 */
namespace Dralevik.Mobile.Pages
{
    using Dralevik.Mobile.Controls.Highlight;
    using Dralevik.Mobile.Enums;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    public partial class LogsPage : BaseContentPage
    {
        public LogsPage() : base(RuntimeContext.Application, SaveAreaType.AllSides)
        {
            // Loads the controls declared in the page's XAML, so named elements are only usable
            // after this call.
            InitializeComponent();
        }
    }
}
