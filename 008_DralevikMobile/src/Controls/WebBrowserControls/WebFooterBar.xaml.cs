/*
 * Grid subclass whose children come entirely from its paired XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Controls.WebBrowserControls
{
    public partial class WebFooterBar : Grid
    {
        public WebFooterBar()
        {
            // Builds the XAML-declared children.
            InitializeComponent();
        }
    }
}
