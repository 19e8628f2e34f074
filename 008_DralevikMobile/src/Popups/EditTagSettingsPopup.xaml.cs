/*
 * Code-behind for a popup typed on PopupResult, whose XAML layout is compiled at build time.
 */
using Xamarin.Forms.Xaml;

using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Popups.Base;

namespace Dralevik.Mobile.Popups
{
    [ScreenName("edit_tag_settings")]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EditTagSettingsPopup : BasePopup<PopupResult>
    {
        public EditTagSettingsPopup() : base(PopupResult.None, null, 10)
        {
            // Builds the controls declared in the paired XAML file.
            InitializeComponent();
        }
    }
}
