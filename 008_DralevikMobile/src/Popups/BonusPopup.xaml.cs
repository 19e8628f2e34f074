/*
 * Declares a popup tagged with screen name "bonus" that hands PopupResult.None to its base
 * constructor and builds its view from compiled XAML.
 */
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Popups.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ScreenName("bonus")]
    public partial class BonusPopup : BasePopup<PopupResult>
    {
        public BonusPopup()
            : base(PopupResult.None)
        {
            // Loads the XAML-defined layout, which runs only after the base constructor has
            // finished.
            InitializeComponent();
        }
    }
}
