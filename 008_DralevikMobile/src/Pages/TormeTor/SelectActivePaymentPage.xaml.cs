/*
 * Xamarin.Forms page whose layout comes from its XAML partial; the constructor passes the
 * application context and SaveAreaType.AllSides to the base page, then loads that markup.
 */
using Xamarin.Forms;
using Dralevik.Mobile.Models;
using Dralevik.Mobile.Controls;
using Dralevik.Mobile.ViewModels;
using Dralevik.Mobile.Views;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Services;

namespace Dralevik.Mobile.Pages.TormeTor
{
    [ScreenName("select_payment")]
    public partial class SelectActivePaymentPage : BaseContentPage
    {

        public SelectActivePaymentPage() : base(RuntimeContext.Application, SaveAreaType.AllSides)
        {
            // Builds the controls declared in the XAML, so named elements exist before the page is
            // used.
            InitializeComponent();
        }
    }
}
