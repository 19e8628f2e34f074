/*
 * Switches the page between a credit-card form and a billing-address form, with the switch driven
 * by its view model. When the binding context changes, the page hands the view model two
 * delegates. Each delegate logs a screen name, fades the current view out, hides it, shows the
 * other view at zero opacity, sets the subtitle and fades the new view in.
 */
using System;

using System.Threading.Tasks;
using Dralevik.Mobile.Extensions;

using Dralevik.Mobile.Attributes;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.ViewModels.TormeTor;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dralevik.Mobile.Pages.TormeTor
{
    [ScreenName("add_creditcard")]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddCreditCardPage : BaseContentPage
    {
        /// <summary>
        /// Null when the binding context is not an AddCreditCardViewModel, so callers must check it
        /// first.
        /// </summary>
        AddCreditCardViewModel ViewModel => BindingContext as AddCreditCardViewModel;

        public AddCreditCardPage()
            : base(Enums.RuntimeContext.Application, Enums.SaveAreaType.AllSides)
        {
            InitializeComponent();

            SecondTitle.Text = AppResources.AddCreditCard;
        }

        public override bool TrackKeyboardState => true;

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // The view model can then call back into this page to swap forms.
            if(ViewModel != null)
            {
                ViewModel.ChangeCardToBillingAddressCardForm = ChangeCardToBillingAddressCardFormAsync;
                ViewModel.ChangeBillingAddressCardToCardForm = ChangeBillingAddressCardToCardFormAsync;
            }
        }

        async Task ChangeBillingAddressCardToCardFormAsync()
        {
            this.TrackScreenName(ScreenType.Screen, attribute: "add_card");

            await BillingAddressView.FadeTo(0, 175);
            BillingAddressView.IsVisible = false;

            // Starting at zero opacity makes the view appear only through the 175 ms fade-in,
            // instead of flashing at full opacity.
            CreditCardView.Opacity = 0;
            CreditCardView.IsVisible = true;

            SecondTitle.Text = AppResources.AddCreditCard;
            await CreditCardView.FadeTo(1, 175);
        }

        async Task ChangeCardToBillingAddressCardFormAsync()
        {
            this.TrackScreenName(ScreenType.Screen, attribute: "billing_address");

            // Awaiting the fade-out before hiding keeps the card view visible for the whole
            // animation.
            await CreditCardView.FadeTo(0, 175);
            CreditCardView.IsVisible = false;

            BillingAddressView.Opacity = 0;
            BillingAddressView.IsVisible = true;

            SecondTitle.Text = AppResources.AddBillingAddress;
            await BillingAddressView.FadeTo(1, 175);
        }
    }
}
