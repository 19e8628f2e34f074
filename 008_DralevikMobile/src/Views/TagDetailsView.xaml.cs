/*
 * Grid view compiled from XAML that exposes two named markup elements as public properties,
 * optionally taking a shared resource dictionary.
 */
using Dralevik.Mobile.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TagDetailsView : Grid
    {
        public BottomFadeLayout BottomFadeLayout => FadeLayout;

        public StackLayout PropertiesContainer => Properties;

        public TagDetailsView()
        {
            InitializeComponent();
        }

        public TagDetailsView(ResourceDictionary resources)
        {
            // Assigned before InitializeComponent so that resource lookups made while the markup
            // loads resolve against the supplied dictionary.
            Resources = resources;
            InitializeComponent();
        }
    }
}
