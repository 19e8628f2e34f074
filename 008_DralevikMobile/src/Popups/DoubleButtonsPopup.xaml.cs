/*
 * A popup screen named "double_buttons" that returns a PopupResult and gets its layout from
 * compiled XAML.
 */
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Popups.Base;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [ScreenName("double_buttons")]
    public partial class DoubleButtonsPopup : BasePopup<PopupResult>
    {
        /// <summary>
        /// Passes PopupResult.None to the base as its first argument.
        /// </summary>
        public DoubleButtonsPopup() : base(PopupResult.None, null, 10)
        {
            // Builds the XAML-defined controls; they don't exist until this runs.
            InitializeComponent();
        }
    }
}
