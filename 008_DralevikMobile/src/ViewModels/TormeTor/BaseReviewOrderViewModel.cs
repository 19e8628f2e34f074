/*
 * Builds the order-review screen state for one product and works out what the buyer will pay.
 * Either constructor copies product details, picks a stored card and address from shared
 * preferences, and sets up discount and shipping from the product data or from the payment
 * manager. Shipping rates are filtered by price, the cheapest matching delivery is applied, and
 * CalculatePrice then combines price, shipping cost, estimated tax and discount into TotalPrice.
 * Setting Card, Address or a delivery recalculates the totals through the shared numeric shipping
 * field. Every command is forwarded to the callback service passed in at construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Threading.Tasks;

using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Resources;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Managers;
using Dralevik.Mobile.Enums;
using Dralevik.Mobile.Helpers;
using Dralevik.Mobile.Models;
using Dralevik.Mobile.Models.Native;
using Dralevik.Mobile.Models.RequestModels;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.ViewModels.Base;

namespace Dralevik.Mobile.ViewModels.TormeTor
{
    public class BaseReviewOrderViewModel : ExtendedBindableObject
    {
        /// <summary>
        /// Receives every command this view model exposes; set once in the constructor.
        /// </summary>
        readonly IReviewOrderViewModel CallbackService;

        ICommand _buyCommand;
        ICommand _selectCardCommand;
        ICommand _selectShippingAddressCommand;
        ICommand _addCardCommand;
        ICommand _addShippingAddressCommand;
        ICommand _openTermsAndConditionsCommand;
        ICommand _selectDeliveryCommand;
        ICommand _goToPropertiesCommand;

        bool _isLoading;
        bool _isBiometricAuthenticationVisible;
        bool _isBiometricErrorVisible;
        bool _isDeliveryOptionsLoaded;
        bool _hasShippingRate;
        bool _hasDiscount;

        double _price;
        double _estimatedTaxes;
        double _totalPrice;
        double _sliderPosition;
        /// <summary>
        /// Numeric shipping cost used in the price maths, kept apart from the display text in
        /// _estimatedShipping. It stays 0 until a delivery or the fallback is applied.
        /// </summary>
        double _estimatedShippingD;
        double _discount;

        string _cardNumber;
        string _shippingAddress;
        string _estimatedShipping;
        string _selectedDeliveryOption;
        string _priceDiscount;

        BiometryType _biometryType;
        CardType _cardType;
        CardModel _card;
        AddressModel _address;

        #region - Injections -

        /// <summary>
        /// Each of these properties resolves from the container on every access rather than caching
        /// the result.
        /// </summary>
        ISharedPreferences SharedPreferences => DependencyService.Container.Resolve<ISharedPreferences>();
        PaymentManager PaymentManager => DependencyService.Container.Resolve<PaymentManager>();

        public IBiometricService BiometricService => DependencyService.Container.Resolve<IBiometricService>();

        #endregion

        #region - Contructors -

        /// <summary>
        /// Card and Address are assigned before the discount and shipping are set up, so the
        /// Address setter's first CalculatePrice runs with no discount and zero shipping.
        /// SetShippingEstimation runs last so that its recalculation sees the final discount and
        /// shipping values.
        /// </summary>
        public BaseReviewOrderViewModel(TagDataModel tagDataModel, IReviewOrderViewModel callbackService)
        {
            CallbackService = callbackService;

            ImageSource = tagDataModel.ImageUrl;
            Brand = tagDataModel.Brand;
            Name = tagDataModel.Name;
            RuleId = tagDataModel.RuleId;
            Price = tagDataModel.Price;
            OriginUrl = tagDataModel.WebPageUrl;
            EstimatedShipping = AppResources.Calculating;
            // Prefers the address whose Id matches the stored default and falls back to the first
            // stored address. If no addresses are stored, the result is null and IsPaymentPossible
            // stays false.
            var address = SharedPreferences.Addresses?.FirstOrDefault(c => c.Id == SharedPreferences.DefaultAddressId)
                             ?? SharedPreferences.Addresses?.FirstOrDefault();
            var card = SharedPreferences.Cards?.FirstOrDefault(c => c.Id == SharedPreferences.DefaultCardId) ?? SharedPreferences.Cards?.FirstOrDefault();
            Card = card;
            Address = address;
            // The selected values are joined with "/", so selections "M" and "Red" become "M/Red".
            Properties = string.Join("/", tagDataModel.PropertyViewModels.Select(c => c.SelectedValue));
            // ToDictionary throws if two property view models share a Key.
            PropertiesDictionary = tagDataModel.PropertyViewModels.ToDictionary(p => p.Key, p => p.SelectedValue);
            StoreName = tagDataModel.StoreName;

            // Here the discount comes straight from the product data: with Price 50 and
            // DiscountAmount 5, PriceDiscount reads "$45.00". CalculatePrice later replaces
            // Discount with Price * DiscountRate.
            HasDiscount = tagDataModel.HasDiscount;
            if (HasDiscount)
            {
                DiscountRate = tagDataModel.Discount / 100d;
                Discount = tagDataModel.DiscountAmount;
                var discountPrice = Price - Discount;
                PriceDiscount = $"${discountPrice:0.00}";
            }

            SetShippingEstimation(tagDataModel);
        }

        /// <summary>
        /// Unlike the other constructor, the discount and shipping rates are loaded on a background
        /// task, so they are not ready when the constructor returns.
        /// </summary>
        public BaseReviewOrderViewModel(ViewModels.Items.TagViewModel tagDataModel, IReviewOrderViewModel callbackService)
        {
            CallbackService = callbackService;

            ImageSource = tagDataModel.ImageUrl;
            Brand = tagDataModel.Brand;
            RuleId = tagDataModel.RuleId;
            Name = tagDataModel.Name;
            OriginUrl = tagDataModel.OriginUrl;
            // Only the full current price is used as the base price.
            Price = tagDataModel.Price.CurrentPrice.Full;
            EstimatedShipping = AppResources.Calculating;
            var address = SharedPreferences.Addresses?.FirstOrDefault(c => c.Id == SharedPreferences.DefaultAddressId)
                 ?? SharedPreferences.Addresses?.FirstOrDefault();
            var card = SharedPreferences.Cards?.FirstOrDefault(c => c.Id == SharedPreferences.DefaultCardId) ?? SharedPreferences.Cards?.FirstOrDefault();
            Card = card;
            Address = address;
            PropertiesDictionary = tagDataModel.SelectedProperties;
            Properties = string.Join("/", tagDataModel.SelectedProperties.Values.Select(c => c));
            StoreName = tagDataModel.RetailerName;
            RetailerLogo = tagDataModel.RetailerLogo;
            // InitializeDiscount runs first so that HasDiscount and DiscountRate are set before
            // the shipping estimation recalculates the total.
            Task.Run(async () =>
            {
                InitializeDiscount();
                await GetShippingEstimationAsync();
            });
        }

        #endregion

        #region - Bindable properties -

        /// <summary>
        /// Fraction of the price taken off, e.g. a discount of 15 gives 0.15; CalculatePrice
        /// multiplies it by Price.
        /// </summary>
        public double DiscountRate { get; private set; }
        public ShippingRates ShippingRates { get; private set; }

        public DeliveryViewModel CurrentDelivery { get; private set; }

        public List<DeliveryViewModel> AvailableDeliveries { get; private set; }

        public string RetailerLogo { get; set; }

        public string ImageSource { get; }

        public string Name { get; }

        public string Brand { get; }

        public int RuleId { get; }

        public string OriginUrl { get; }

        public Dictionary<string, string> PropertiesDictionary { get; }

        public string StoreName { get; }

        /// <summary>
        /// Computed on read, so SetCard and SetAddress raise its change notification by hand.
        /// </summary>
        public bool IsPaymentPossible => Address != null && Card != null;

        public string Properties { get; }

        public bool HasDiscount
        {
            get { return _hasDiscount; }
            set
            {
                SetField(ref _hasDiscount, value);
            }
        }

        public double Discount
        {
            get { return _discount; }
            set
            {
                SetField(ref _discount, value);
            }
        }

        public double Price
        {
            get { return _price; }
            set
            {
                SetField(ref _price, value);
            }
        }

        public double EstimatedTaxes
        {
            get { return _estimatedTaxes; }
            set
            {
                SetField(ref _estimatedTaxes, value);
            }
        }

        public string EstimatedShipping
        {
            get { return _estimatedShipping; }
            set
            {
                SetField(ref _estimatedShipping, value);
            }
        }

        public double TotalPrice
        {
            get { return _totalPrice; }
            set
            {
                SetField(ref _totalPrice, value);
            }
        }

        public string CardNumber
        {
            get { return _cardNumber; }
            set
            {
                SetField(ref _cardNumber, value);
            }
        }

        public string ShippingAddress
        {
            get { return _shippingAddress; }
            set
            {
                SetField(ref _shippingAddress, value);
            }
        }

        public bool IsLoading
        {
            get { return _isLoading; }
            set
            {
                SetField(ref _isLoading, value);
            }
        }

        public double SliderPosition
        {
            get { return _sliderPosition; }
            set
            {
                SetField(ref _sliderPosition, value);
            }
        }

        public bool IsBiometricAuthenticationVisible
        {
            get { return _isBiometricAuthenticationVisible; }
            set
            {
                SetField(ref _isBiometricAuthenticationVisible, value);
            }
        }

        public bool IsBiometricErrorVisible
        {
            get { return _isBiometricErrorVisible; }
            set
            {
                SetField(ref _isBiometricErrorVisible, value);
            }
        }

        public bool HasShippingRate
        {
            get { return _hasShippingRate; }
            set
            {
                SetField(ref _hasShippingRate, value);
            }
        }

        public BiometryType BiometryType
        {
            get { return _biometryType; }
            set
            {
                SetField(ref _biometryType, value);
            }
        }

        public CardType CardType
        {
            get { return _cardType; }
            set
            {
                SetField(ref _cardType, value);
            }
        }

        public CardModel Card
        {
            get { return _card; }
            set
            {
                SetField(ref _card, value);
                // Updates the card display fields and IsPaymentPossible whenever a card is
                // assigned, including null.
                SetCard(value);
            }
        }

        public AddressModel Address
        {
            get { return _address; }
            set
            {
                SetField(ref _address, value);
                // Recalculates taxes and totals for the new address before the address text is
                // rebuilt.
                SetAddress(value);
            }
        }

        public bool IsDeliveryOptionsLoaded
        {
            get { return _isDeliveryOptionsLoaded; }
            set
            {
                SetField(ref _isDeliveryOptionsLoaded, value);
            }
        }

        public string SelectedDeliveryOption
        {
            get { return _selectedDeliveryOption; }
            set
            {
                SetField(ref _selectedDeliveryOption, value);
            }
        }

        public string PriceDiscount
        {
            get { return _priceDiscount; }
            set
            {
                SetField(ref _priceDiscount, value);
            }
        }
        #endregion

        #region - Commands -

        /// <summary>
        /// Each command is created on first access and cached in its field, so bindings keep
        /// getting the same instance.
        /// </summary>
        public ICommand BuyCommand => _buyCommand ?? (_buyCommand = new AsyncCommand(OnBuyCommand));
        public ICommand SelectCardCommand => _selectCardCommand ?? (_selectCardCommand = new AsyncCommand(OnSelectCardCommand));
        public ICommand SelectShippingAddressCommand => _selectShippingAddressCommand ?? (_selectShippingAddressCommand = new AsyncCommand(OnSelectShippingAddressCommand));
        public ICommand OpenTermsAndConditionsCommand => _openTermsAndConditionsCommand ?? (_openTermsAndConditionsCommand = new AsyncCommand(OnOpenTermsAndConditionsCommand));
        public ICommand SelectDeliveryCommand => _selectDeliveryCommand ?? (_selectDeliveryCommand = new AsyncCommand(OnSelectDeliveryCommand));
        public ICommand AddCardCommand => _addCardCommand ?? (_addCardCommand = new AsyncCommand(OnAddCardCommand));
        public ICommand AddShippingAddressCommand => _addShippingAddressCommand ?? (_addShippingAddressCommand = new AsyncCommand(OnAddShippingAddressCommand));
        public ICommand GoToPropertiesCommand => _goToPropertiesCommand ?? (_goToPropertiesCommand = new AsyncCommand(OnGoToPropertiesCommand));

        /// <summary>
        /// Reads the discount from the stored list of supported stores, matched by RuleId; if no
        /// store matches or its discount is not above zero, HasDiscount is false and the discount
        /// values are left unchanged. The work is marshalled to the main thread because the caller
        /// runs on a background task.
        /// </summary>
        private void InitializeDiscount()
        {
            DeviceExtensions.InvokeOnMainThreadIfRequired(() =>
            {
                var storeInfo = SharedPreferences.TormeTorSupportedStores?.Stores?.FirstOrDefault(x => x.RuleId == RuleId);
                HasDiscount = storeInfo != null && storeInfo.Discount > 0;
                if (HasDiscount)
                {
                    DiscountRate = (storeInfo.Discount / 100);
                    // The amount is derived from the rate: Price 80 at rate 0.25 gives Discount 20
                    // and PriceDiscount "$60.00".
                    Discount = DiscountRate * Price;
                    var discountPrice = Price - Discount;
                    PriceDiscount = $"${discountPrice:0.00}";
                }
            });
        }
        #endregion

        #region - Private handlers for commands -

        /// <summary>
        /// Fetches the rates for this RuleId and then follows the same path as
        /// SetShippingEstimation: apply the cheapest delivery that qualifies, or fall back to a
        /// flat cost.
        /// </summary>
        private async Task GetShippingEstimationAsync()
        {
            ShippingRates = await PaymentManager.GetShippingRatesAsync(RuleId);
            // A null response, null Methods or no method with a rate for this price all count as
            // having no shipping rate.
            HasShippingRate = ShippingRates?.Methods != null && FilterDeliveryMethodsByPrice(ShippingRates.Methods, Price).Any();
            if (HasShippingRate)
            {
                InitDeliveryMethods();
            }
            else
            {
                DeviceExtensions.InvokeOnMainThreadIfRequired(() =>
                {
                    // With no usable rate, a flat shipping cost of 7 is shown as "$7.00". The
                    // error text is placed where the delivery name would go, and the loaded flag
                    // is still set so the UI stops waiting.
                    _estimatedShippingD = 7;
                    EstimatedShipping = $"${_estimatedShippingD:N2}";
                    CalculatePrice(Address);
                    IsDeliveryOptionsLoaded = true;
                    SelectedDeliveryOption = AppResources.LoadDeliveriesErrorText;
                });
            }
        }

        /// <summary>
        /// Uses the rates already carried by the product data; a null model or null rates lead to
        /// the flat-cost fallback.
        /// </summary>
        private void SetShippingEstimation(TagDataModel tagDataModel)
        {
            ShippingRates = tagDataModel?.ShippingRates;
            HasShippingRate = ShippingRates?.Methods != null && FilterDeliveryMethodsByPrice(ShippingRates.Methods, Price).Any();
            if (HasShippingRate)
            {
                InitDeliveryMethods();
            }
            else
            {
                DeviceExtensions.InvokeOnMainThreadIfRequired(() =>
                {
                    _estimatedShippingD = 7;
                    EstimatedShipping = $"${_estimatedShippingD:N2}";
                    CalculatePrice(Address);
                    IsDeliveryOptionsLoaded = true;
                    SelectedDeliveryOption = AppResources.LoadDeliveriesErrorText;
                });
            }
        }

        #endregion

        #region - IReviewOrderViewModel Delegation -

        private Task OnBuyCommand() => CallbackService.OnBuyCommand();

        private Task OnSelectCardCommand() => CallbackService.OnSelectCardCommand();

        private Task OnSelectShippingAddressCommand() => CallbackService.OnSelectShippingAddressCommand();

        private Task OnOpenTermsAndConditionsCommand() => CallbackService.OnOpenTermsAndConditionsCommand();

        private Task OnSelectDeliveryCommand() => CallbackService.OnSelectDeliveryCommand();

        private Task OnAddCardCommand() => CallbackService.OnAddCardCommand();

        private Task OnAddShippingAddressCommand() => CallbackService.OnAddShippingAddressCommand();

        /// <summary>
        /// The properties command goes back through the callback's back handler rather than a
        /// dedicated one.
        /// </summary>
        private Task OnGoToPropertiesCommand() => CallbackService.OnBackCommand();

        #endregion

        #region - UI Methods -

        /// <summary>
        /// CurrentDelivery is set right away on the calling thread, while the bound display values
        /// and totals are updated on the main thread.
        /// </summary>
        public void ApplyDeliverySettings(DeliveryViewModel delivery)
        {
            CurrentDelivery = delivery;

            DeviceExtensions.InvokeOnMainThreadIfRequired(()=> 
            {
                delivery.IsSelected = true;
                _estimatedShippingD = delivery.Cost;
                // A zero cost shows the localized "free" text instead of "$0.00".
                EstimatedShipping = (_estimatedShippingD == 0) ? AppResources.Free : $"${_estimatedShippingD:N2}";
                CalculatePrice(Address);
                IsDeliveryOptionsLoaded = true;
                SelectedDeliveryOption = delivery.Name;
            });
        }

        #endregion

        #region - Biometryc -

        /// <summary>
        /// Returns true and shows the biometric prompt only when the service reports a biometry
        /// type other than None for the given platform.
        /// </summary>
        public bool TryToShowBiometricInteraction(PlatformType platform = PlatformType.App)
        {
            var biometryType = BiometricService.GetBiometryType(platform);
            BiometryType = biometryType;

            var isBiometricAuthenticationVisible = biometryType != BiometryType.None;
            IsBiometricAuthenticationVisible = isBiometricAuthenticationVisible;
            return isBiometricAuthenticationVisible;
        }

        public void HideBiometricInteraction()
        {
            BiometryType = BiometryType.None;
            IsBiometricAuthenticationVisible = false;
        }

        #endregion

        /// <summary>
        /// Refreshes the locally cached payment info; a null response leaves the cache untouched.
        /// Card and Address on this instance are not reassigned here.
        /// </summary>
        public async Task UpdateTormeTorDataAsync()
        {
            var paymentInfo = await PaymentManager.GetPaymentInfoAsync();
            if(paymentInfo != null)
            {
                PaymentManager.SaveLocalCache(paymentInfo);
            }
        }

        /// <summary>
        /// Both callers reach this method only after checking that the filter yields at least one
        /// method, so ShippingRates.Methods is non-null here. The filter is lazy and is evaluated
        /// again here.
        /// </summary>
        private void InitDeliveryMethods()
        {
            AvailableDeliveries = FilterDeliveryMethodsByPrice(ShippingRates.Methods, Price).ToList();
            // The cheapest remaining method is picked by default. The callers come here only when
            // the price filter leaves a method, so First finds one.
            CurrentDelivery = AvailableDeliveries.OrderBy(x => x.Cost).First();
            ApplyDeliverySettings(CurrentDelivery);
        }

        /// <summary>
        /// Yields at most one delivery per method: the rate with the highest Minimum that the price
        /// still reaches. Methods with no qualifying rate are skipped.
        /// </summary>
        private IEnumerable<DeliveryViewModel> FilterDeliveryMethodsByPrice(List<DeliveryMethodModel> deliveryMethods, double price)
        {
            foreach (var method in deliveryMethods)
            {
                // With minimums 0, 50 and 100 and a price of 75, the descending order checks 100
                // (skipped), then 50, which is yielded; the break stops the 0 tier from being
                // added as well.
                foreach (var rate in method.Rates.OrderByDescending(x => x.Minimum))
                {
                    if (rate.Minimum <= price)
                    {
                        yield return new DeliveryViewModel(method, rate);
                        break;
                    }
                }
            }
        }

        private void SetCard(CardModel card)
        {
            // A null card resets the display to the default card type and an empty number.
            CardType = card?.CardType ?? CardType.Default;
            CardNumber = card?.LastFourDigits ?? string.Empty;
            OnPropertyChanged(nameof(IsPaymentPossible));
        }

        private void SetAddress(AddressModel address)
        {
            CalculatePrice(address);
            // Null parts concatenate as empty strings, so a null address gives just a line break
            // followed by ", ".
            ShippingAddress = address?.AddressLine1 + Environment.NewLine + address?.City + ", " + address?.State;
            OnPropertyChanged(nameof(IsPaymentPossible));
        }

        /// <summary>
        /// Discount is recomputed from the rate on every call, so a later Price change flows into
        /// the total.
        /// </summary>
        private void CalculatePrice(AddressModel address)
        {
            if (HasDiscount)
            {
                Discount = Price * DiscountRate;
            }
            // Tax is estimated on price plus shipping, before the discount, and is zero when there
            // is no address.
            var estimatedTaxes = address != null
                ? TaxHelper.GetEstimatedTax((Price + _estimatedShippingD), address?.TaxRate) : 0;
            EstimatedTaxes = estimatedTaxes;
            // With Price 100, shipping 7, tax T and Discount 10, the total is 97 + T.
            TotalPrice = Price + _estimatedShippingD + EstimatedTaxes - Discount;
        }
    }
}
