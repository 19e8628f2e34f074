using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Localization;
using Dralevik.Mobile.Services.Features;
using Dralevik.Utils.Constants;

using Xamarin.Essentials;
using Xamarin.Forms;

using SkiaSharp.Extended.Svg;
using SkiaSharp;
using Dralevik.Mobile.Models.Javascripts;
using Dralevik.Mobile.Helpers;

namespace Dralevik.Mobile.Controls.WebBrowserControls
{
    public partial class CouponSuccessView : Grid
    {
        public CouponSuccessView()
        {
            // Builds the child views declared in the XAML file; none of the named elements exist
            // until this call returns, so set no bindings before it.
            InitializeComponent();
        }
    }
}
