/*
 * Drives the order review page. Both constructors build a BaseReviewOrderViewModel from the tag
 * data or tag view model and pass this instance in, so the context's actions land in the commands
 * here. Each picker command awaits a page through NavigateToAsyncWithResult and copies a typed
 * result into Context. Buying runs a login check, an optional biometric check and then
 * ContinueBuyAsync, which rechecks the selections against SharedPreferences, builds an
 * OrderRequestModel and calls OrderManager. Every refused or failed purchase puts SliderPosition
 * back to 0. Subclasses change only BiometricPlatform and CloseCheckoutAsync.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Managers;
using Dralevik.Mobile.Models;
using Dralevik.Mobile.Models.Native;
using Dralevik.Mobile.Models.RequestModels;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.ViewModels.Base;
using Dralevik.Mobile.ViewModels.Items;
using Dralevik.Mobile.ViewModels.Popups.Tormetor;
using DependencyService = Dralevik.Mobile.Services.DependencyService;

namespace Dralevik.Mobile.ViewModels.TormeTor
{
    /// <summary>
    /// Order review page. Context holds the price breakdown and the chosen card, address and
    /// delivery; the actions it forwards here open the pickers as pages and place the order.
    /// </summary>
    public class ReviewOrderViewModel : BasePageViewModel, IReviewOrderViewModel
    {
        /// <summary>
        /// Opened in the in-app browser by OnOpenTermsAndConditionsCommand.
        /// </summary>
        private const string TERMS_AND_CONDITIONS_URL = "https://www.shop-terms.example/terms";

        #region Services

        /// <summary>
        /// Each of these resolves from the container on every access.
        /// </summary>
        private OrderManager OrderManager => DependencyService.Container.Resolve<OrderManager>();

        private IAuthorizationService AuthorizationService => DependencyService.Container.Resolve<IAuthorizationService>();

        private WebBrowserLauncher WebBrowserLauncher => DependencyService.Container.Resolve<WebBrowserLauncher>();

        #endregion

        #region Properties

        /// <summary>
        /// Set once in either constructor and never replaced.
        /// </summary>
        public BaseReviewOrderViewModel Context { get; }

        /// <summary>
        /// The platform whose biometric setting guards the purchase.
        /// </summary>
        protected virtual PlatformType BiometricPlatform => PlatformType.App;

        #endregion

        #region Constructors

        public ReviewOrderViewModel(TagDataModel tagDataModel)
        {
            CanGoBack = true;
            Title = AppResources.ReviewOrder;
            // The context receives this instance, which is how its actions reach the handlers
            // below.
            Context = new BaseReviewOrderViewModel(tagDataModel, this)
            {
                PageName = "order_review"
            };
        }

        public ReviewOrderViewModel(TagViewModel tag)
        {
            CanGoBack = true;
            Title = AppResources.ReviewOrder;
            Context = new BaseReviewOrderViewModel(tag, this)
            {
                PageName = "order_review"
            };
        }

        #endregion

        #region IReviewOrderViewModel

        /// <summary>
        /// Buying takes a signed-in user. When biometrics can be shown they must pass first; a
        /// failed check shows the error state and places no order.
        /// </summary>
        public async Task OnBuyCommand()
        {
            TrackClickEvent("swipe_to_buy");

            if (!await AuthorizationService.CheckIsUserLoggedInAsync())
            {
                // Resetting the slider means a later swipe starts from the beginning; no order is
                // attempted.
                Context.SliderPosition = 0;
                return;
            }

            // When the context does not show the biometric prompt, the order continues without any
            // check.
            if (Context.TryToShowBiometricInteraction(BiometricPlatform))
            {
                if (await Context.BiometricService.AuthenticateAsync())
                {
                    // The prompt is hidden before the order call, so it is not on screen during
                    // loading.
                    Context.HideBiometricInteraction();
                    await ContinueBuyAsync();
                }
                else
                {
                    Context.IsBiometricErrorVisible = true;
                    Context.SliderPosition = 0;
                }
            }
            else
            {
                await ContinueBuyAsync();
            }
        }

        public async Task OnSelectCardCommand()
        {
            TrackClickEvent("select_creditcard");

            // Without a card there is nothing to choose from, so the add page opens instead.
            if (Context.Card == null)
            {
                await OnAddCardCommand();
                return;
            }

            // Any result that is not a CardModel, such as null, keeps the card unless the next
            // check clears it.
            var result = await NavigationService.NavigateToAsyncWithResult(new SelectActivePaymentViewModel(Context.Card));
            if (result is CardModel card)
            {
                Context.Card = card;
            }
            else if (SharedPreferences.Cards?.Any() != true)
            {
                // With no stored cards left (a null or empty list), the shown card is dropped, so
                // the next select opens the add page instead.
                Context.Card = null;
            }
        }

        public async Task OnSelectShippingAddressCommand()
        {
            TrackClickEvent("select_shipping_address");

            if (Context.Address == null)
            {
                await OnAddShippingAddressCommand();
                return;
            }

            var result = await NavigationService.NavigateToAsyncWithResult(new SelectActiveAddressViewModel(Context.Address));
            if (result is AddressModel address)
            {
                Context.Address = address;
            }
            else if (SharedPreferences.Addresses?.Any() != true)
            {
                // Same rule as for cards: a null or empty stored list clears the address.
                Context.Address = null;
            }
        }

        public Task OnOpenTermsAndConditionsCommand()
        {
            TrackClickEvent("terms_and_conditions");
            // The task is returned directly instead of awaited, so the method needs no async.
            return WebBrowserLauncher.OpenLinkInAppAsync(TERMS_AND_CONDITIONS_URL, AppResources.TermsAndConditionsTitle);
        }

        public async Task OnSelectDeliveryCommand()
        {
            TrackClickEvent("select_delivery");

            // Without loaded options and a shipping rate there is nothing to choose.
            if (!Context.IsDeliveryOptionsLoaded || !Context.HasShippingRate)
            {
                // Returns without a message, so the delivery row does nothing in this state.
                return;
            }

            var result = await NavigationService.NavigateToAsyncWithResult(new SelectDeliveryViewModel(Context.AvailableDeliveries));
            if (result is DeliveryViewModel delivery)
            {
                // ApplyDeliverySettings takes the chosen option; a null or other result keeps the
                // current delivery.
                Context.ApplyDeliverySettings(delivery);
            }
        }

        public async Task OnAddCardCommand()
        {
            TrackClickEvent("add_creditcard");

            var result = await NavigationService.NavigateToAsyncWithResult(new AddPaymentDetailsViewModel(SharedPreferences.HasCreditCard, CardRequestType.AddCard));
            if (result is CardModel card)
            {
                // Only a returned CardModel changes the selection; a null result keeps the
                // previous card.
                Context.Card = card;
            }
        }

        public async Task OnAddShippingAddressCommand()
        {
            TrackClickEvent("add_shipping_address");

            var result = await NavigationService.NavigateToAsyncWithResult(new AddShippingAddressViewModel(SharedPreferences.HasAddress, false, false));
            if (result is AddressModel address)
            {
                // As with cards, any other result keeps the current address.
                Context.Address = address;
            }
        }

        /// <summary>
        /// Goes through OnGoBackCommandAsync, so any override of it also runs for this command.
        /// </summary>
        public Task OnBackCommand() => OnGoBackCommandAsync();

        #endregion

        #region Methods

        /// <summary>
        /// Leaves the checkout pages once the order is placed.
        /// </summary>
        protected virtual Task CloseCheckoutAsync() => NavigationService.PopAsync();

        /// <summary>
        /// Reached only after the login check and, where shown, a passed biometric check.
        /// </summary>
        private async Task ContinueBuyAsync()
        {
            // Card and address are matched against the stored lists, so a selection deleted
            // elsewhere counts as missing.
            var card = Context.Card != null ? SharedPreferences.Cards?.FirstOrDefault(x => x.Id == Context.Card.Id) : null;
            // For example, a Context.Address whose Id matches no stored address gives null here
            // and the second alert below.
            var address = Context.Address != null ? SharedPreferences.Addresses?.FirstOrDefault(x => x.Id == Context.Address.Id) : null;

            // When both are missing, both alerts show, card first, each awaited in turn.
            if (card == null || address == null)
            {
                Context.SliderPosition = 0;
                if (card == null)
                {
                    await ShowAlertAsync(AppResources.PleaseAddCard);
                }
                if (address == null)
                {
                    await ShowAlertAsync(AppResources.PleaseAddShippingAddress);
                }
                return;
            }

            // A copy, so the added keys never land in the context's own dictionary.
            var properties = Context.PropertiesDictionary != null
                ? new Dictionary<string, string>(Context.PropertiesDictionary)
                : new Dictionary<string, string>();
            // The indexer overwrites a key of the same name that came from the copied properties.
            properties["image_url"] = Context.ImageSource;
            properties["product_description"] = Context.Brand;

            // Amount takes TotalPrice and SubTotal takes Price; currency and quantity are the same
            // for every order.
            var order = new OrderRequestModel
            {
                Amount = Context.TotalPrice,
                SubTotal = Context.Price,
                Discount = Context.DiscountRate,
                EstimatedTaxes = Context.EstimatedTaxes,
                Currency = "USD",
                Quantity = 1,
                Name = Context.Name,
                PaymentMethodId = card.Id,
                ShippingAddressId = address.Id,
                Url = Context.OriginUrl,
                RuleId = Context.RuleId,
                ProductProperties = properties
            };

            // Shipping is sent only when a rate applies and an option is chosen.
            if (Context.HasShippingRate && Context.CurrentDelivery != null)
            {
                // Otherwise Shipping is left unset on the request.
                order.Shipping = new ShippingModel
                {
                    Name = Context.CurrentDelivery.Name,
                    Description = Context.CurrentDelivery.Description,
                    Cost = Context.CurrentDelivery.Cost
                };
            }

            Context.IsLoading = true;
            // The message is read only when isValid is false.
            var (isValid, message) = await OrderManager.DoOrderAsync(order);
            Context.IsLoading = false;

            if (isValid)
            {
                TrackClickEvent("buy_successful");
                // Checkout closes before the confirmation popup opens, so the popup shows over the
                // page left beneath; the in-app subclass pops two pages here.
                await CloseCheckoutAsync();
                await DialogService.ShowPopup<PopupResult, ConfirmationPurchaseViewModel>(new ConfirmationPurchaseViewModel
                {
                    PageName = "kp_confirmation"
                });
            }
            else
            {
                Context.SliderPosition = 0;
                // A null or empty message falls back to the generic error text.
                await ShowAlertAsync(string.IsNullOrEmpty(message) ? AppResources.SomethingWentWrong : message);
            }
        }

        private Task ShowAlertAsync(string message)
        {
            // With no application or main page the alert is skipped and a completed task returned,
            // so callers still continue.
            var mainPage = Xamarin.Forms.Application.Current?.MainPage;
            return mainPage != null ? mainPage.DisplayAlert(string.Empty, message, AppResources.Ok) : Task.CompletedTask;
        }

        #endregion
    }
}
