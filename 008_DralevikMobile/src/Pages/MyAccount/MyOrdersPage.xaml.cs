/*
 * Builds the page by passing RuntimeContext.Application and SaveAreaType.JustTop to the base page,
 * then loading its XAML.
 */
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Enums;

namespace Dralevik.Mobile.Pages.MyAccount
{
    [ScreenName("my_orders")]
    public partial class MyOrdersPage : BaseContentPage
    {
        public MyOrdersPage()
            : base(RuntimeContext.Application, SaveAreaType.JustTop)
        {
            InitializeComponent();
        }
    }
}
