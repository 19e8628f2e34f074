/*
 * A Grid whose child elements are all defined in its XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Controls.ProgressControl
{
    public partial class KarmaGivesProgressBar : Grid
    {
        public KarmaGivesProgressBar()
        {
            // Builds the grid's children from the XAML; without it the grid stays empty.
            InitializeComponent();
        }
    }
}
