/*
 * Grid-based view whose layout comes from its XAML markup; the code-behind only loads it.
 */
using Dralevik.Mobile.Interfaces;

using Xamarin.Essentials;
using Xamarin.Forms;

using SkiaSharp.Extended.Svg;
using SkiaSharp;
using Dralevik.Mobile.Helpers;

namespace Dralevik.Mobile.Controls.WebBrowserControls
{
    public partial class CouponSuccessView : Grid
    {
        public CouponSuccessView()
        {
            // Builds the XAML-declared children; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
