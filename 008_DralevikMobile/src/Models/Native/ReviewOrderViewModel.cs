/*
 * Drives the bottom-sheet order review: it opens the card, shipping address and delivery pickers,
 * writes what they return into the shared Context, and places the order when the user swipes to
 * buy. Each picker is pushed with PushViewWithResultAsync, and the awaited result decides whether
 * Context changes. Buying runs a login check, then an optional biometric check, then
 * ContinueBuyAsync. ContinueBuyAsync looks the card and address up again in SharedPreferences and
 * sends an OrderRequestModel through OrderManager. On any failure the swipe slider in Context goes
 * back to zero and an alert is shown.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Interfaces.Native;
using Dralevik.Mobile.Interfaces.Platform;
using Dralevik.Mobile.Managers;
using Dralevik.Mobile.Models.RequestModels;
using Dralevik.Mobile.Pages.Native.TormeTor;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.ViewModels.TormeTor;

namespace Dralevik.Mobile.Models.Native
{
    public class ReviewOrderViewModel : BaseNativeBottomSheetViewModel, IReviewOrderViewModel
    {
        /// <summary>
        /// Tag data the review was opened for; it supplies the image, brand, name, page URL and
        /// rule id that are copied into the order request.
        /// </summary>
        private readonly TagDataModel _tagDataModel;

        /// <summary>
        /// Resolved from the container on each access rather than held in a field.
        /// </summary>
        private OrderManager OrderManager => DependencyService.Container.Resolve<OrderManager>();
        private IApplicationLauncher ApplicationLauncher => DependencyService.Container.Resolve<IApplicationLauncher>();

        /// <summary>
        /// Shared state for the review sheet, built with this view model passed in. The commands
        /// read and write the card, address, delivery, prices, loading flag and slider through it.
        /// </summary>
        public BaseReviewOrderViewModel Context { get; set; }

        public ReviewOrderViewModel(IExtensionNavigationService navigationService, TagDataModel tagDataModel) : base(navigationService)
        {
            _tagDataModel = tagDataModel;
            Context = new BaseReviewOrderViewModel(tagDataModel, this);
        }

        /// <summary>
        /// Swipe handler; nothing happens unless the login check passes. When biometrics can be
        /// shown, a failed authentication only sets the error flag and no order is placed. When
        /// they cannot be shown, the order goes ahead at once.
        /// </summary>
        public async Task OnBuyCommand()
        {
            TrackClickEvent("swipe_to_buy");
            var accessToken = await CheckIsUserLoggedInAsync();
            if (accessToken)
            {
                var biometricInteractionAvailable = Context.TryToShowBiometricInteraction(PlatformType.Extension);
                if (biometricInteractionAvailable)
                {
                    var authResult = await Context.BiometricService.AuthenticateAsync();
                    if (authResult)
                    {
                        Context.HideBiometricInteraction();
                        await ContinueBuyAsync();
                    }
                    else
                    {
                        Context.IsBiometricErrorVisible = true;
                    }
                }
                else
                {
                    await ContinueBuyAsync();
                }
            }
        }

        /// <summary>
        /// Opens the card picker seeded with the current card. A CardModel result replaces
        /// Context.Card. Any other result keeps the current card, unless the picker ended with no
        /// cards (for example after the user removed the last one), in which case the card is
        /// cleared.
        /// </summary>
        public async Task OnSelectCardCommand()
        {
            TrackClickEvent("select_creditcard");
            var paymentSelectionViewModel = new SelectActivePaymentCardViewModel(NavigationService, Context.Card);
            var paymentSelectionView = new SelectActivePaymentCardView
            {
                BindingContext = paymentSelectionViewModel
            };
            var result = await NavigationService.PushViewWithResultAsync(paymentSelectionView);
            if (result is CardModel cardModel)
            {
                Context.Card = cardModel;
            }
            else if (paymentSelectionViewModel.CardModels?.Any() != true)
            {
                Context.Card = null;
            }
        }

        /// <summary>
        /// Follows the card flow: an AddressModel result replaces the address, and an empty address
        /// list in the picker clears it.
        /// </summary>
        public async Task OnSelectShippingAddressCommand()
        {
            TrackClickEvent("select_shipping_address");
            var addressSelectionViewModel = new SelectActiveAddressViewModel(NavigationService, Context.Address);
            var addressSelectionView = new SelectActiveAddressView
            {
                BindingContext = addressSelectionViewModel
            };
            var result = await NavigationService.PushViewWithResultAsync(addressSelectionView);
            if (result is AddressModel addressModel)
            {
                Context.Address = addressModel;
            }
            else if (addressSelectionViewModel.Context.Addresses?.Any() != true)
            {
                Context.Address = null;
            }
        }

        public async Task OnOpenTermsAndConditionsCommand()
        {
            // Closes the sheet first and waits 300 ms before the terms page is opened through the
            // launcher.
            NavigationService.CloseBottomSheet(PopupResult.Close);
            await Task.Delay(300);
            await ApplicationLauncher.OpenUrlAsync("https://www.shop-terms.example/terms", true);
        }

        public async Task OnSelectDeliveryCommand()
        {
            TrackClickEvent("select_delivery");
            // The picker opens only after delivery options have loaded and a shipping rate exists;
            // otherwise the tap is only tracked.
            if (Context.IsDeliveryOptionsLoaded && Context.HasShippingRate)
            {
                var selectDeliveryViewModel = new SelectDeliveryViewModel(NavigationService, Context.AvailableDeliveries);
                var selectDeliveryView = new SelectDeliveryView
                {
                    BindingContext = selectDeliveryViewModel
                };
                var result = await NavigationService.PushViewWithResultAsync(selectDeliveryView);
                if (result is DeliveryViewModel deliveryModel)
                {
                    // Only a DeliveryViewModel result is handed to Context; null or any other
                    // result leaves the current delivery as it was.
                    Context.ApplyDeliverySettings(deliveryModel);
                }
            }
        }

        public async Task OnAddCardCommand()
        {
            TrackClickEvent("add_creditcard");
            var addView = new AddPaymentDetailsView(NavigationService)
            {
                BindingContext = new AddPaymentDetailsViewModel(NavigationService, null, true)
            };
            await NavigationService.PushViewWithResultAsync(addView);
            // The add page's result is ignored; the first cached card becomes the selection, or
            // null when the cached list is null.
            Context.Card = SharedPreferences.Cards?.First();
        }

        public async Task OnAddShippingAddressCommand()
        {
            TrackClickEvent("add_shipping_address");
            var addView = new AddShippingAddressView(NavigationService)
            {
                BindingContext = new AddShippingAddressViewModel(NavigationService, null, true)
            };
            await NavigationService.PushViewWithResultAsync(addView);
            // As with cards, the first cached address is taken whatever the add page returned.
            Context.Address = SharedPreferences.Addresses?.First();
        }

        public async Task OnBackCommand()
        {
            await NavigationService.PopViewAsync();
        }

        /// <summary>
        /// Looks the selected card and address up by id in SharedPreferences, so a selection no
        /// longer in the cache counts as missing. When both are found it builds and sends the
        /// order; otherwise each missing item gets its own alert, card first.
        /// </summary>
        private async Task ContinueBuyAsync()
        {
            var card = SharedPreferences.Cards?.FirstOrDefault(x => x.Id == Context.Card.Id);
            var address = SharedPreferences.Addresses?.FirstOrDefault(x => x.Id == Context.Address.Id);

            if (card != null && address != null)
            {
                // Copies the context properties, so adding the two keys below leaves
                // Context.PropertiesDictionary unchanged. Dictionary.Add throws if either key is
                // already present.
                var properties = new System.Collections.Generic.Dictionary<string, string>(Context.PropertiesDictionary);
                properties.Add("image_url", _tagDataModel.ImageUrl);
                properties.Add("product_description", _tagDataModel.Brand);
                var createOrderModel = new OrderRequestModel()
                {
                    Amount = Context.TotalPrice,
                    SubTotal = Context.Price,
                    Discount = Context.DiscountRate,
                    EstimatedTaxes = Context.EstimatedTaxes,
                    Currency = "USD",
                    Quantity = 1,
                    Name = _tagDataModel.Name,
                    PaymentMethodId = card.Id,
                    ShippingAddressId = address.Id,
                    Url = _tagDataModel.WebPageUrl,
                    RuleId = _tagDataModel.RuleId,
                    ProductProperties = properties
                };

                // Shipping is attached only when a rate applies and a delivery has been picked;
                // otherwise the request is sent with Shipping unset.
                if (Context.HasShippingRate && Context.CurrentDelivery != null)
                    createOrderModel.Shipping = new ShippingModel()
                    {
                        Name = Context.CurrentDelivery.Name,
                        Description = Context.CurrentDelivery.Description,
                        Cost = Context.CurrentDelivery.Cost,
                    };

                // The loading flag is raised only around the order call itself.
                Context.IsLoading = true;

                var result = await OrderManager.DoOrderAsync(createOrderModel);

                Context.IsLoading = false;

                // Item1 is the success flag, and Item2 is the message shown when it is false.
                if (result.Item1)
                {
                    var confirmationView = new ConfirmationView()
                    {
                        BindingContext = new ConfirmationViewModel(NavigationService)
                    };
                    await NavigationService.PushViewAsync(confirmationView);
                }
                else
                {
                    // Returns the swipe slider to its start so the user can swipe again.
                    Context.SliderPosition = 0;
                    await DialogPresenter.ShowAlertAsync(result.Item2);
                }
            }
            else
            {
                // The slider is reset before the alerts, so it is already back at zero while they
                // are showing.
                Context.SliderPosition = 0;
                if (card == null)
                {
                    await DialogPresenter.ShowAlertAsync(Resources.AppResources.PleaseAddCard);
                }
                if (address == null)
                {
                    await DialogPresenter.ShowAlertAsync(Resources.AppResources.PleaseAddShippingAddress);
                }
            }
        }
    }
}
