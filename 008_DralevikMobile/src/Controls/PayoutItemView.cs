/*
 * Builds a PancakeView subclass whose layout InitializeComponent loads from its companion XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Controls
{
    public partial class PayoutItemView : PancakeView
    {
        public PayoutItemView()
        {
            InitializeComponent();
        }
    }
}
