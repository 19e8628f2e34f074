/*
 * Defines a compiled XAML page that hands the application runtime context and an all-sides
 * SaveAreaType to its base, then loads its markup.
 */
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Attributes;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ScreenName("edit_list")]
    public partial class EditListItemPage : BaseContentPage
    {
        public override bool TrackKeyboardState => true;

        public EditListItemPage() : base(RuntimeContext.Application, SaveAreaType.AllSides)
        {
            // Builds the controls declared in the page's XAML, so they are not available until
            // this call returns.
            InitializeComponent();
        }
    }
}
