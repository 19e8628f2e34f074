/*
 * Congratulation popup whose layout comes from its paired XAML file, registered under the screen
 * name "congratulation_convert" and yielding a PopupResult.
 */
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Popups.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Popups
{
    [ScreenName("congratulation_convert")]
    public partial class CongratulationConvertPopup : BasePopup<PopupResult>
    {
        /// <summary>
        /// Passes PopupResult.None to the base popup.
        /// </summary>
        public CongratulationConvertPopup() : base(PopupResult.None)
        {
            // Builds the XAML-defined visual tree.
            InitializeComponent();
        }
    }
}
