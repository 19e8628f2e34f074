/*
 * Popup yielding a PopupResult, built from compiled XAML, that removes the effects from its
 * ProductInfo element after loading.
 */
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Popups.Base;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Popups
{
    [ScreenName("product")]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProductPopup : BasePopup<PopupResult>
    {
        public ProductPopup()
            : base(PopupResult.None, null, 10)
        {
            InitializeComponent();
            // Must follow InitializeComponent, which assigns the XAML-named ProductInfo element.
            this.ProductInfo.Effects.Clear();
        }
    }
}
