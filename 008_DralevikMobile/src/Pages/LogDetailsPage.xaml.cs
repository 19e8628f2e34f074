/*
 * Declares a XAML-backed page that passes RuntimeContext.Application and SaveAreaType.AllSides to
 * its base constructor.
 */
using Dralevik.Mobile.Controls;
using Dralevik.Mobile.Enums;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Pages
{
    public partial class LogDetailsPage : BaseContentPage
    {
        #region Public

        public LogDetailsPage() : base(RuntimeContext.Application, SaveAreaType.AllSides)
        {
            // Loads the page's XAML markup; this runs only after the base constructor has
            // finished.
            this.InitializeComponent();
        }

        #endregion
    }
}
