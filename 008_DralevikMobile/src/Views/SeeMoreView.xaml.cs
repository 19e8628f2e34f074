using Xamarin.Forms;

namespace Dralevik.Mobile.Views
{
    /// <summary>
    /// The "see all" tile at the end of a horizontal list; the list puts its own tap on it.
    /// </summary>
    public partial class SeeMoreView : ContentView
    {
        public SeeMoreView()
        {
            InitializeComponent();
        }
    }
}
