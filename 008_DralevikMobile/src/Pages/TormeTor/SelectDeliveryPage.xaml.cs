/*
 * Xamarin.Forms page with compiled XAML, tagged with the screen name "select_delivery"; it only
 * configures its base page and loads its markup.
 */
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Controls;
using Dralevik.Mobile.Enums;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Pages.TormeTor
{
    [ScreenName("select_delivery")]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectDeliveryPage : BaseContentPage
    {
        public SelectDeliveryPage()
            : base(RuntimeContext.Application, SaveAreaType.AllSides)
        {
            // Builds the controls declared in the XAML, after the base constructor has already
            // run.
            InitializeComponent();
        }
    }
}
