/*
 * Code-behind for a XAML-compiled control whose StartText property passes straight through to
 * FirstSpan's text.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TermsAndPrivacyPolicyLabel
    {
        public TermsAndPrivacyPolicyLabel()
        {
            // This builds the XAML-declared elements, including FirstSpan, which StartText reads
            // and writes.
            InitializeComponent();
        }

        public string StartText
        {
            get => FirstSpan.Text;
            set => FirstSpan.Text = value;
        }
    }
}
