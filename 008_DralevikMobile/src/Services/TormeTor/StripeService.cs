using System;
using System.Threading.Tasks;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Models;
using Dralevik.Mobile.WebClients.ResponseWrappers;
using Stripe;

namespace Dralevik.Mobile.Services.TormeTor
{
    /// <summary>
    /// Turns the card the user typed into a Stripe payment method, so the checkout backend only
    /// ever receives the payment method id. Runs through the execution strategy, which shows the
    /// card error popups for a StripeException.
    /// </summary>
    public class StripeService
    {
        private const string PUBLISHABLE_KEY = "YOUR_STRIPE_PUBLISHABLE_KEY";
        private const string CARD_PAYMENT_METHOD_TYPE = "card";
        private const string PAYMENT_METHODS_PATH = "v1/payment_methods";

        private readonly IExecutionStrategy _executionStrategy;
        private readonly PaymentMethodService _paymentMethodService;

        public StripeService(IExecutionStrategy executionStrategy)
        {
            _executionStrategy = executionStrategy;
            _paymentMethodService = new PaymentMethodService(CreateStripeClient());
        }

        /// <summary>
        /// The address becomes the card's billing details.
        /// </summary>
        public Task<DataResponseWrapper<PaymentMethod>> CreatePaymentMethodAsync(CreditCardModel creditCard, AddressModel address)
        {
            var options = new PaymentMethodCreateOptions
            {
                Type = CARD_PAYMENT_METHOD_TYPE,
                Card = new PaymentMethodCardOptions
                {
                    Number = creditCard.CardNumber?.Replace(" ", string.Empty),
                    ExpMonth = creditCard.ExpiringMonth,
                    ExpYear = creditCard.ExpiringYear,
                    Cvc = creditCard.CardCvc
                },
                BillingDetails = new PaymentMethodBillingDetailsOptions
                {
                    Name = !string.IsNullOrEmpty(creditCard.CardholderName) ? creditCard.CardholderName : address?.FullName,
                    Phone = address?.PhoneNumber,
                    Address = address == null ? null : new AddressOptions
                    {
                        Line1 = address.AddressLine1,
                        Line2 = address.AddressLine2,
                        City = address.City,
                        State = address.State,
                        PostalCode = address.Zip,
                        Country = address.Country
                    }
                }
            };

            return _executionStrategy.ExecuteAsync(
                async () => DataResponseWrapper<PaymentMethod>.Ok(await _paymentMethodService.CreateAsync(options)),
                true,
                PAYMENT_METHODS_PATH);
        }

        /// <summary>
        /// DRALEVIK_BACKEND_URL, when set, points Stripe calls at the replacement backend's
        /// "/stripe" base.
        /// </summary>
        private static StripeClient CreateStripeClient()
        {
            var backendUrl = Environment.GetEnvironmentVariable("DRALEVIK_BACKEND_URL");
            var apiBase = string.IsNullOrEmpty(backendUrl) ? null : backendUrl.TrimEnd('/') + "/stripe";

            return new StripeClient(PUBLISHABLE_KEY, apiBase: apiBase);
        }
    }
}
