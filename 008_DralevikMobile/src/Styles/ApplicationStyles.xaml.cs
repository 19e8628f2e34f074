/*
 * Backs a resource dictionary whose entries are declared in XAML, loaded on construction.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Styles
{
    public partial class ApplicationStyles : ResourceDictionary
    {
        public ApplicationStyles()
        {
            InitializeComponent();
        }
    }
}
