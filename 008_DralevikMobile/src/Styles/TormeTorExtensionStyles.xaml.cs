/*
 * Resource dictionary whose entries come from its paired XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Styles {
	public partial class TormeTorExtensionStyles : ResourceDictionary {
		public TormeTorExtensionStyles() {
			// Populates this dictionary from the XAML; without it, it stays empty.
			InitializeComponent();
		}
	}
}
