using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Enums;

using Xamarin.Forms;

namespace Dralevik.Mobile.Pages.MyAccount
{
    [ScreenName("shipping_address")]
    public partial class ShippingAddressPage : BaseContentPage
    {

        #region -- Public constructors --

        /// <summary>
        /// Passes the base page the application context and asks it to lay the page out within the
        /// safe area on every side.
        /// </summary>
        public ShippingAddressPage()
            : base(RuntimeContext.Application, saveAreaType: SaveAreaType.AllSides)
        {
            // The markup only names the page; its content is built in code.
            InitializeComponent();
            BuildContent();
        }

        #endregion
    }
}
