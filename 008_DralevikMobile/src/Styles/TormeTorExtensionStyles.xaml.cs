using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Styles {
	[XamlFilePath("Styles/TormeTorExtensionStyles.xaml")]
	public partial class TormeTorExtensionStyles : ResourceDictionary {
		public TormeTorExtensionStyles() {
			// Loads the styles from the paired XAML; without it, the dictionary stays empty.
			InitializeComponent();
		}
	}
}
