/*
 * Declares the orders screen, tagged with the screen name "orders", as a page whose controls come
 * from its paired XAML.
 */
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Controls;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Dralevik.Mobile.Pages;

[ScreenName("orders")]
public partial class OrdersPage : BaseContentPage
{
    public OrdersPage() : base(RuntimeContext.Application, SaveAreaType.JustTop)
    {
        // Builds the controls declared in the XAML; without this call the page shows nothing.
        InitializeComponent();
    }
}
