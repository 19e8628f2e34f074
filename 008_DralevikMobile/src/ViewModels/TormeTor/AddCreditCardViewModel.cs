/*
 * Drives a two-step form for adding a credit card: step 1 collects card details in
 * CreditCardContext, and step 2 collects the billing address in BillingAddressContext. Saving the
 * second step sends both to PaymentManager.AddCardAsync. The two forms are swapped through the
 * ChangeCardToBillingAddressCardForm and ChangeBillingAddressCardToCardForm delegates, which are
 * assigned from outside this class. A waiting caller gets the outcome through the
 * TaskCompletionSource from SetCompletionSource: the added card on success, or null on back or
 * Release.
 */
using Dralevik.Mobile.ViewModels.Base;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Dralevik.Mobile.ViewModels.Items;
using Dralevik.Mobile.Resources;
using Autofac;
using Dralevik.Mobile.Managers;
using Dralevik.Mobile.Services;
using Dralevik.Mobile.Models;
using Dralevik.Mobile.Models.RequestModels;
using Dralevik.Mobile.Interfaces;
using Dralevik.Mobile.Extensions;

namespace Dralevik.Mobile.ViewModels.TormeTor
{
    public class AddCreditCardViewModel : BasePageViewModel, INavigationResultHandler
    {
        private readonly TagViewModel _tag;
        private PaymentManager PaymentManager => DependencyService.Container.Resolve<PaymentManager>();

        public ICommand SaveCreditCardCommand => _saveCreditCardCommand ??
                                                 (_saveCreditCardCommand =
                                                     new AsyncCommand(OnSaveCreditCardCommand));
        private ICommand _saveCreditCardCommand;


        public ICommand SaveBillingAddressCommand => _saveBillingAddressCommand ??
                                                      (_saveBillingAddressCommand =
                                                          new AsyncCommand(OnSaveBillingAddressCommand));
        private ICommand _saveBillingAddressCommand;

        public BaseCreditCardViewModel CreditCardContext { get; }

        public BaseAddressViewModel BillingAddressContext { get; }

        public bool IsFullProcess { get; set; }

        public bool IsStepsInNavBar { get; set; } = true;

        public int MaxSteps { get; set; } = 2;

        private int _step;
        public int Step
        {
            get => _step;
            set => SetField(ref _step, value);
        }

        private bool _isSameAsShippingAddress;
        public bool IsSameAsShippingAddress
        { 
            get => _isSameAsShippingAddress;
            set
            {
                SetField(ref _isSameAsShippingAddress, value);
                SetBillingAddress(value);
            }
        }

        private AddressModel _shippingAddress;

        private TaskCompletionSource<object> _navigationResultCompletionSource;

        /// <summary>
        /// IsFullProcess hides the title and takes the step display out of the navigation bar,
        /// while hasCards only decides whether the mark-as-default box appears.
        /// </summary>
        public AddCreditCardViewModel(bool hasCards, int step = 1, bool isFullProcess = false, TagViewModel tag = null)
        {
            _tag = tag;
            IsFullProcess = isFullProcess;
            IsStepsInNavBar = !isFullProcess;
            Title = IsFullProcess ? "" : AppResources.AddCreditCard;
            CreditCardContext = new BaseCreditCardViewModel {HasMarkAsDefaultCheckBox = hasCards};
            BillingAddressContext = new BaseBillingAddressViewModel();
            CanGoBack = true;

            Step = step;
            // Setting this runs SetBillingAddress. The shipping address is not loaded yet, so this
            // clears the billing fields.
            IsSameAsShippingAddress = true;

            // The shipping address is loaded on a background thread so the constructor returns at
            // once. GetShippingAddress then fills the billing fields on the main thread.
            Task.Run(GetShippingAddress);
        }

        protected override Task OnGoBackCommandAsync()
        {
            // On the billing address step, back returns to the card form instead of leaving the
            // page, and the pending result stays open.
            if (Step == MaxSteps)
            {
                TrackBackClick();
                return GoBackToCardFormAsync();
            }

            // TrySetResult has no effect once a result is set, so leaving after a successful save
            // keeps the card as the result.
            _navigationResultCompletionSource?.TrySetResult(null);

            return base.OnGoBackCommandAsync();
        }

        private async Task OnSaveCreditCardCommand()
        {
            TrackClickEvent("save_creditcard");
            if (CreditCardContext.ValidateForm())
            {
                // The cardholder name is copied in as the starting full name of the billing
                // address before the form moves to step 2.
                BillingAddressContext.FullName.Value = CreditCardContext.CardholderName.Value;
                Step += 1;
                Title = IsFullProcess ? "" : AppResources.AddBillingAddress;
                await ChangeCardToBillingAddressCardForm();
            }
        }

        private async Task OnSaveBillingAddressCommand()
        {
            TrackClickEvent("save_billing_address");
            if (BillingAddressContext.ValidateForm())
            {
                // The expiry is read as month/two-digit year: "07/27" gives month 7 and year 27 +
                // 2000 = 2027.
                var dateParts = CreditCardContext.ExpiryDate.Value.Split('/');
                // Spaces are stripped from the card number, so "1234 5678" is sent as "12345678".
                var cardModel = new CreditCardModel
                {
                    CardNumber = CreditCardContext.CardNumber.Value?.Replace(" ", ""),
                    ExpiringMonth = Convert.ToInt32(dateParts[0]),
                    ExpiringYear = Convert.ToInt32(dateParts[1]) + 2000,
                    CardCvc = CreditCardContext.Cvv.Value,
                    CardholderName = CreditCardContext.CardholderName.Value
                };

                // Country is always sent as US, and the full name comes from the cardholder name
                // rather than from the billing form.
                var addressModel = new AddressModel
                {
                    AddressLine1 = BillingAddressContext.Address.Value,
                    City = BillingAddressContext.City.Value,
                    Country = "US",
                    State = BillingAddressContext.State.Value,
                    Zip = BillingAddressContext.PostalCode.Value,
                    FullName = CreditCardContext.CardholderName.Value
                };

                DialogService.ShowPleaseWaitView();
                // Only the message part of the error tuple is used. A null response with an empty
                // message shows nothing and keeps the user on the form.
                var ((errorMessage, _), response) = await PaymentManager.AddCardAsync(cardModel, addressModel);
                DialogService.ClosePleaseWaitView();

                if (response != null)
                {
                    TrackClickEvent("save_creditcard_successful");
                    _navigationResultCompletionSource?.TrySetResult(response);
                    
                    if (IsFullProcess)
                    {
                        // If the payment info refresh returns nothing, no navigation happens and
                        // the page stays as it is.
                        if(await UpdatePaymentInfoCacheAsync())
                        {
                            var vm = new ReviewOrderViewModel(_tag);
                            await NavigationService.PushAndReplaceAsync(vm);
                        }
                    }
                    else
                    {
                        await NavigationService.PopAsync(animated: true);
                    }
                }
                else if (!string.IsNullOrEmpty(errorMessage))
                {
                    Xamarin.Forms.Application.Current?.MainPage?.DisplayAlert(string.Empty, errorMessage, AppResources.Ok);
                }
            }
        }

        /// <summary>
        /// Assigned from outside and awaited once step 1 validates; it switches the visible form to
        /// the billing address.
        /// </summary>
        internal Func<Task> ChangeCardToBillingAddressCardForm;

        internal Func<Task> ChangeBillingAddressCardToCardForm;
        
        /// <summary>
        /// Undoes the step and title change made by OnSaveCreditCardCommand, then switches the form
        /// back through the delegate.
        /// </summary>
        private Task GoBackToCardFormAsync()
        {
            Step -= 1;
            Title = IsFullProcess ? string.Empty : AppResources.AddCreditCard;

            return ChangeBillingAddressCardToCardForm?.Invoke();
        }

        private void GetShippingAddress()
        {
            _shippingAddress = SharedPreferences.Addresses?.FirstOrDefault();

            // SetAddress writes bound properties, so it runs on the main thread. It fills the
            // fields whatever IsSameAsShippingAddress is at that moment.
            DeviceExtensions.InvokeOnMainThreadIfRequired(() =>
            {
                SetAddress(_shippingAddress);
            });
        }

        /// <summary>
        /// Turning the toggle on copies the shipping address into the billing fields when one is
        /// known. Turning it off, or having no shipping address, clears them.
        /// </summary>
        private void SetBillingAddress(bool hasAddress)
        {
            if (hasAddress && _shippingAddress != null)
            {
                SetAddress(_shippingAddress);
            }
            else
            {
                SetAddress(null);
            }
        }

        /// <summary>
        /// Full name is not touched here, so the name copied from the card survives toggling the
        /// address.
        /// </summary>
        private void SetAddress(AddressModel address)
        {
            BillingAddressContext.Address.Value = address?.AddressLine1;
            BillingAddressContext.City.Value = address?.City;
            BillingAddressContext.PostalCode.Value = address?.Zip;
            BillingAddressContext.State.Value = address?.State;
        }

        public void SetCompletionSource(TaskCompletionSource<object> completionSource)
        {
            _navigationResultCompletionSource = completionSource;
        }

        public void Release()
        {
            _navigationResultCompletionSource?.TrySetResult(null);
        }

        /// <summary>
        /// Fetches payment info behind the wait view and stores it in the local cache. Returns
        /// false, without caching, when the fetch yields null.
        /// </summary>
        public async Task<bool> UpdatePaymentInfoCacheAsync()
        {
            DialogService.ShowPleaseWaitView();
            var paymentInfo = await PaymentManager.GetPaymentInfoAsync();
            DialogService.ClosePleaseWaitView();

            if (paymentInfo != null)
            {
                PaymentManager.SaveLocalCache(paymentInfo);
                return true;
            }
            return false;
        }
    }
}
