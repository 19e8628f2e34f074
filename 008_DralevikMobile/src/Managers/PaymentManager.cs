/*
 * Handles client-side payment work: registering a card with Stripe and then the backend, loading
 * payment info, adding, updating and deleting shipping addresses, updating a card's billing
 * address, deleting cards, fetching shipping rates, and caching cards and addresses in shared
 * preferences. Most backend calls carry the user id from shared preferences and the device id;
 * GetShippingRatesAsync sends only a rule id. Every response wrapper is checked for Success and
 * non-null Data before any of its payload is used. Each add or update call first rewrites the
 * address phone number in place through FormatPhoneNumber. SaveLocalCache makes no network call;
 * it takes already fetched payment info and reconciles default flags against the stored default
 * ids.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using Dralevik.Mobile.Extensions;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Interfaces.Services;
using Dralevik.Mobile.Models;
using Dralevik.Mobile.Models.RequestModels;
using Dralevik.Mobile.Models.ResponseModel;
using Dralevik.Mobile.Models.ResponseModels;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.Services.API;
using Dralevik.Mobile.Services.TormeTor;
using Dralevik.Mobile.WebClients.ResponseWrappers;

namespace Dralevik.Mobile.Managers
{
    public class PaymentManager
    {
        /// <summary>
        /// Each service property resolves from the container on every access instead of caching an
        /// instance, so whatever the registration yields at call time is used.
        /// </summary>
        private ISharedPreferences SharedPreferences =>
            DependencyService.Container.Resolve<ISharedPreferences>();
        private IDeviceInfoService DeviceInfoService => DependencyService.Container.Resolve<IDeviceInfoService>();
        private CardAPIService CardApiService => DependencyService.Container.Resolve<CardAPIService>();
        private TormeTorAPIService TormeTorApiService => DependencyService.Container.Resolve<TormeTorAPIService>(); 
        private StripeService StripeService => DependencyService.Container.Resolve<StripeService>(); 
         
        /// <summary>
        /// Card registration has two steps: Stripe creates a payment method from the raw card and
        /// address, and only its id, last four digits, brand and expiry go to the backend. The
        /// tuple carries the message and error type from whichever step finished last, plus the
        /// backend card entity or null.
        /// </summary>
        public async Task<(ValueTuple<string, ResponseErrorType>, CardModel)> AddCardAsync(CreditCardModel creditCard, AddressModel address)
        {
            // This runs before the Stripe call, and the same address object is passed to both
            // Stripe and the backend request, so both receive the rewritten phone number.
            FormatPhoneNumber(address);
            
            var stripeResponse = await StripeService.CreatePaymentMethodAsync(creditCard, address);
            if (stripeResponse.Success && stripeResponse.Data != null)
            {
                // The brand text is matched to CardType ignoring case. The TryParse result is
                // discarded, so a brand that does not match leaves CardType at the enum's default
                // value.
                Enum.TryParse(stripeResponse.Data.Card.Brand, true, out Enums.CardType internalCardSystem);

                // Expiration is the month and year joined by a slash, each in its own string form;
                // no padding is added here.
                var request = new AddCardRequestModel
                {
                    Address = address,
                    ExternalId = stripeResponse.Data.Id,
                    LastFourDigits = stripeResponse.Data.Card.Last4,
                    CardType = internalCardSystem,
                    Expiration = $"{stripeResponse.Data.Card.ExpMonth}/{stripeResponse.Data.Card.ExpYear}"
                };

                var tormeTorResponse = await CardApiService.AddCardAsync(SharedPreferences.UserId, DeviceInfoService.GetDeviceId(), request);
                if (tormeTorResponse.Success && tormeTorResponse.Data != null)
                {
                    // The entity is returned as it is; IsValid is not consulted here, unlike in
                    // the address and billing methods below.
                    return (ValueTuple.Create(tormeTorResponse.Data.Message, tormeTorResponse.ErrorType), tormeTorResponse.Data.Entity);
                }

                return (ValueTuple.Create(tormeTorResponse.UserErrorMessage, tormeTorResponse.ErrorType), (CardModel) null); 
            }

            // Reached when Stripe failed or returned no data; no backend call is made in that
            // case.
            return (ValueTuple.Create(stripeResponse.UserErrorMessage, stripeResponse.ErrorType), (CardModel) null);
        } 

        /// <summary>
        /// Returns the payment info only when the call succeeded, returned data, and that data is
        /// flagged valid. Every other outcome collapses to null, so callers cannot tell a failed
        /// call from an invalid payload.
        /// </summary>
        public async Task<PaymentInfoResponseModel> GetPaymentInfoAsync()
        {
            var tormeTorResponse =
                await TormeTorApiService.GetPaymentInfoAsync(SharedPreferences.UserId, DeviceInfoService.GetDeviceId());
            if (tormeTorResponse.Success && tormeTorResponse.Data != null &&
                tormeTorResponse.Data.IsValid)
            {
                return tormeTorResponse.Data;
            }
            return null; 
        }

        public async Task<(ValueTuple<string, ResponseErrorType>, AddressModel)> AddShippingAddressAsync(AddressModel address)
        {
            FormatPhoneNumber(address);
            
            var tormeTorResponse =
                await TormeTorApiService.AddShippingAddressAsync(SharedPreferences.UserId, DeviceInfoService.GetDeviceId(), address);
            if (tormeTorResponse.Success && tormeTorResponse.Data != null)
            {
                // A successful call with IsValid false still returns the server message but a null
                // entity, so a non-null entity is the only sign of a valid result.
                return (ValueTuple.Create(tormeTorResponse.Data.Message, tormeTorResponse.ErrorType), tormeTorResponse.Data.IsValid ? tormeTorResponse.Data.Entity : null);
            } 
            return (ValueTuple.Create(tormeTorResponse.UserErrorMessage, tormeTorResponse.ErrorType), (AddressModel) null); 
        }

        public async Task<(ValueTuple<string, ResponseErrorType>, AddressModel)> UpdateShippingAddressAsync(long addressId, AddressModel request)
        {
            FormatPhoneNumber(request);
            
            var tormeTorResponse =
                await TormeTorApiService.UpdateShippingAddressAsync(SharedPreferences.UserId, DeviceInfoService.GetDeviceId(), addressId, request);
            if (tormeTorResponse.Success && tormeTorResponse.Data != null)
            {
                return (ValueTuple.Create(tormeTorResponse.Data.Message, tormeTorResponse.ErrorType), tormeTorResponse.Data.IsValid ? tormeTorResponse.Data.Entity : null);
            }
            return (ValueTuple.Create(tormeTorResponse.UserErrorMessage, tormeTorResponse.ErrorType), (AddressModel) null); 
        }
        
        public async Task<(ValueTuple<string, ResponseErrorType>, CardModel)> UpdateBillingAddressAsync(long paymentId, AddressModel request)
        {
            FormatPhoneNumber(request);
            
            var tormeTorResponse =
                await TormeTorApiService.UpdateBillingAddressAsync(SharedPreferences.UserId, DeviceInfoService.GetDeviceId(), paymentId, request);
            if (tormeTorResponse.Success && tormeTorResponse.Data != null)
            {
                return (ValueTuple.Create(tormeTorResponse.Data.Message, tormeTorResponse.ErrorType), tormeTorResponse.Data.IsValid ? tormeTorResponse.Data.Entity : null); 
            }
            return (ValueTuple.Create(tormeTorResponse.UserErrorMessage, tormeTorResponse.ErrorType), (CardModel) null);
        }

        /// <summary>
        /// The success value is the server's IsValid flag. A failed call, or one with no data,
        /// gives false together with the wrapper's user-facing message.
        /// </summary>
        public async Task<(bool, string)> DeleteCardAsync(long cardId)
        {
            var tormeTorResponse =
                await CardApiService.DeleteCardAsync(SharedPreferences.UserId, DeviceInfoService.GetDeviceId(), cardId);
            if (tormeTorResponse.Success && tormeTorResponse.Data != null)
            {
                return (tormeTorResponse.Data.IsValid, tormeTorResponse.Data.Message);
            }
            return (false, tormeTorResponse.UserErrorMessage); 
        }

        public async Task<(bool, string)> DeleteShippingAddressAsync(long addressId)
        {
            var tormeTorResponse =
                await TormeTorApiService.DeleteShippingAddressAsync(SharedPreferences.UserId, DeviceInfoService.GetDeviceId(), addressId);
            if (tormeTorResponse.Success && tormeTorResponse.Data != null)
            {
                return (tormeTorResponse.Data.IsValid, tormeTorResponse.Data.Message);
            }
            return (false, tormeTorResponse.UserErrorMessage); 
        }
        
        /// <summary>
        /// Writes cards and addresses into shared preferences and keeps a default flagged in each
        /// list. Items whose id matches the stored default id are flagged; otherwise the first item
        /// is flagged. Example: a stored DefaultCardId of 7 with card ids 3 and 5 matches nothing,
        /// so card 3 becomes the default and the stored id becomes 3.
        /// </summary>
        public void SaveLocalCache(PaymentInfoResponseModel data)
        {
            if (data.IsNotCardEmpty())
            {
                var cards = data.Entity.Cards;
                // Every card's flag is rewritten, so an IsDefault value that arrived from the
                // server is cleared unless its id matches the stored default.
                cards.ForEach(x => x.IsDefault = x.Id == SharedPreferences.DefaultCardId);
                if (!cards.Any(x => x.IsDefault))
                {
                    // Indexing the first card relies on the non-empty check above.
                    cards[0].IsDefault = true;
                    SharedPreferences.DefaultCardId = cards[0].Id;
                }
                
                SharedPreferences.HasCreditCard = true;
                SharedPreferences.Cards = cards;
            }
            else
            {
                // With no cards, both the flag and the cached list are reset, so preferences no
                // longer hold cards that the latest payment info lacks.
                SharedPreferences.HasCreditCard = false;
                SharedPreferences.Cards = null;
            }

            if (data.IsNotAddressEmpty())
            { 
                var addresses = data.Entity.Addresses;
                // Uses the same default reconciliation as for cards, checked against
                // DefaultAddressId.
                addresses.ForEach(x => x.IsDefault = x.Id == SharedPreferences.DefaultAddressId);
                if (!addresses.Any(x => x.IsDefault))
                {
                    addresses[0].IsDefault = true;
                    SharedPreferences.DefaultAddressId = addresses[0].Id;
                }
                SharedPreferences.HasAddress = true;
                SharedPreferences.Addresses = addresses;
            }
            else
            {
                SharedPreferences.HasAddress = false;
                SharedPreferences.Addresses = null;
            }
        }

        /// <summary>
        /// Only the rule id is sent, with no user or device id. Null is returned unless the
        /// response succeeded with valid data.
        /// </summary>
        public async Task<ShippingRates> GetShippingRatesAsync(int ruleId)
        {
            var tormeTorResponse =
                await TormeTorApiService.GetShippingRatesAsync(ruleId);
            if (tormeTorResponse.Success && tormeTorResponse.Data != null &&
                tormeTorResponse.Data.IsValid)
            {
                return tormeTorResponse.Data?.Entity;
            }

            return null;
        }
        
        /// <summary>
        /// Mutates the given model, so the caller's object keeps the rewritten number after the
        /// request returns.
        /// </summary>
        private void FormatPhoneNumber(AddressModel addressModel)
        {
            // A null or empty number is left unchanged, as is any number already containing "+1"
            // anywhere. Any other number is passed through ToOnlyDigitsString and prefixed with
            // "+1".
            if (!string.IsNullOrEmpty(addressModel.PhoneNumber) && !addressModel.PhoneNumber.Contains("+1"))
            {
                var digitsString = addressModel.PhoneNumber.ToOnlyDigitsString();
                var stripedPhone = $"+1{digitsString}";

                addressModel.PhoneNumber = stripedPhone;
            }
        }
    }
}
