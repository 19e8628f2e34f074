/*
 * Xamarin.Forms page that hands RuntimeContext.Application and SaveAreaType.AllSides to
 * BaseContentPage, then loads its XAML layout.
 */
using Dralevik.Mobile.Controls;
using Dralevik.Mobile.Enums;
using Xamarin.Forms;

namespace Dralevik.Mobile.Pages
{
    public partial class DevAdminPage : BaseContentPage
    {
        public DevAdminPage() : base(RuntimeContext.Application, SaveAreaType.AllSides)
        {
            // Builds the controls declared in the paired XAML partial, so the page is empty
            // without this call.
            InitializeComponent();
        }
    }
}
