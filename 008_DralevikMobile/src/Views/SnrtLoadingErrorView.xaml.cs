/*
 * Code-behind for a Grid-based XAML error view that exposes two markup row definitions, so callers
 * can adjust bottom padding and image-to-button spacing.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Views
{
    public partial class SnrtLoadingErrorView : Grid
    {
        public RowDefinition BottomPaddingRow => BottomPadding;
        public RowDefinition Spacing => SpacingBetweenImageAndButtons;
        public SnrtLoadingErrorView()
        {
            InitializeComponent();
        }
        public SnrtLoadingErrorView(ResourceDictionary resources)
        {
            // Assigned before InitializeComponent so the supplied dictionary is in place while the
            // XAML loads and resolves its resource references.
            Resources = resources;
            InitializeComponent();
        }
    }
}
